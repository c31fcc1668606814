/// <summary>
/// Gate SRP-6 results as success and failure pairs. Values 0 to 3 cover a normal connection and 4
/// to 7 a reconnection, each with a verify pair and an M1 proof pair.
/// </summary>
public enum eSRP6_RESULTCODE
{
	RC_GATE_SRP6VERIFY_SUCCESS	= 0,	// 验证成功
	RC_GATE_SRP6VERIFY_FAILED	= 1,	// 验证失败
	RC_GATE_SRP6VERIFY_PROOF_SUCCESS	= 2,	// M1值验证成功
	RC_GATE_SRP6VERIFY_PROOF_FAILED	= 3,	// M1值验证失败
	RC_GATE_RECONNECTION_SRP6VERIFY_SUCCESS	= 4,	// 重连验证成功
	RC_GATE_RECONNECTION_SRP6VERIFY_FAILED	= 5,	// 重连验证失败
	RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_SUCCESS	= 6,	// 重连验证M1值成功
	RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_FAILED	= 7,	// 重连验证M1值失败
}
