/*
 * Carries the sign-in counters for one reply. Each field is filled through its setter except
 * round, which only changes by direct assignment.
 */
namespace ServerSimulation
{
    /// <summary>
    /// Sign-in state, read by the client as S2C_SignData.
    /// </summary>
    public class S2cSignInResult
    {
        public int totalSign;
        public int signed;
        public int maxSigned;
        public int vipSingedTotal;
        public int vipSignAdd;
        public int round;

        public void setTotalSign(int totalSign) { this.totalSign = totalSign; }

        public void setSigned(int signed) { this.signed = signed; }

        public void setMaxSigned(int maxSigned) { this.maxSigned = maxSigned; }

        /// <summary>
        /// The field is spelled vipSingedTotal. LitJson writes public fields by name, so the JSON
        /// key has that same spelling.
        /// </summary>
        public void setVipSingedTotal(int vipSingedTotal) { this.vipSingedTotal = vipSingedTotal; }

        public void setVipSignAdd(int vipSignAdd) { this.vipSignAdd = vipSignAdd; }
    }
}
