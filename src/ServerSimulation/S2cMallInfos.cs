/*
 * Builds the mall listing sent to the client from the static mall table. The S2cMallInfos
 * constructor walks every StaticMallData entry and turns it into a BackMall carrying its id, price
 * type, price, item type and up to five item entries taken from the numbered objectType and
 * parameter fields.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// One mall entry as sent to the client; items holds only the non-empty object slots, in slot
    /// order.
    /// </summary>
    public class BackMall
    {
        public int id;

        public int priceType;

        public int price;

        public List<PersistenceData.ItemBack> items;

        public int itemType;
    }
    public class S2cMallInfos
    {
        public List<BackMall> mall;

        public S2cMallInfos(Dictionary<int, StaticMallData> m_dicStaticMallData)
        {
            this.mall = new List<BackMall>();
            // Entries are added in the dictionary's enumeration order; the keys are not used, only
            // each value's own id.
            using (Dictionary<int, StaticMallData>.Enumerator enumerator = m_dicStaticMallData.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<int, StaticMallData> current = enumerator.Current;
                    BackMall backMall = new BackMall();
                    backMall.id = current.Value.id;
                    backMall.priceType = current.Value.priceType;
                    backMall.price = current.Value.price;
                    backMall.itemType = current.Value.itemType;
                    backMall.items = new List<PersistenceData.ItemBack>();
                    // An objectType of 0 marks an empty slot and is skipped; for example types 3,
                    // 0, 7, 0, 0 give two items, 3 then 7, with parameter1 and parameter3 as their
                    // numbers.
                    if (current.Value.objectType1 != 0)
                    {
                        PersistenceData.ItemBack itemBack = new PersistenceData.ItemBack();
                        itemBack.itemId = current.Value.objectType1;
                        itemBack.number = current.Value.parameter1;
                        backMall.items.Add(itemBack);
                    }
                    if (current.Value.objectType2 != 0)
                    {
                        PersistenceData.ItemBack itemBack2 = new PersistenceData.ItemBack();
                        itemBack2.itemId = current.Value.objectType2;
                        itemBack2.number = current.Value.parameter2;
                        backMall.items.Add(itemBack2);
                    }
                    if (current.Value.objectType3 != 0)
                    {
                        PersistenceData.ItemBack itemBack3 = new PersistenceData.ItemBack();
                        itemBack3.itemId = current.Value.objectType3;
                        itemBack3.number = current.Value.parameter3;
                        backMall.items.Add(itemBack3);
                    }
                    if (current.Value.objectType4 != 0)
                    {
                        PersistenceData.ItemBack itemBack4 = new PersistenceData.ItemBack();
                        itemBack4.itemId = current.Value.objectType4;
                        itemBack4.number = current.Value.parameter4;
                        backMall.items.Add(itemBack4);
                    }
                    if (current.Value.objectType5 != 0)
                    {
                        PersistenceData.ItemBack itemBack5 = new PersistenceData.ItemBack();
                        itemBack5.itemId = current.Value.objectType5;
                        itemBack5.number = current.Value.parameter5;
                        backMall.items.Add(itemBack5);
                    }
                    this.mall.Add(backMall);
                }
            }
        }
    }
}
