/*
 * Plain data holder pairing an item id with an integer first-charge value, exposed both as public
 * fields and through get and set methods.
 */
namespace ServerSimulation
{
    public class POFirstCharge
    {
        public int itemId;

        public int fistCharge;

        public POFirstCharge() { }


        public int getItemId()
        {
            return itemId;
        }

        
        public void setItemId(int itemId)
        {
            this.itemId = itemId;
        }

        
        public int getFistCharge()
        {
            return fistCharge;
        }

        public void setFistCharge(int fistCharge)
        {
            this.fistCharge = fistCharge;
        }
    }
}
