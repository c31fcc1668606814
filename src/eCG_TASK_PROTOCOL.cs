/// <summary>
/// Byte-sized task message codes; only prize claiming has a NAK reply.
/// </summary>
public enum eCG_TASK_PROTOCOL : byte
{
	CG_TASK_INITTASKINFO_SYN	= 0,
	CG_TASK_INITTASKINFO_ACK	= 1,
	CG_TASK_UPDATETASK_CMD	= 2,
	CG_TASK_GIVETASKPRIZE_SYN	= 3,
	CG_TASK_GIVETASKPRIZE_ACK	= 4,
	CG_TASK_GIVETASKPRIZE_NAK	= 5,
}
