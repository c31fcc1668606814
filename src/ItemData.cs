/*
 * Declares an empty ItemData class and a field-less ItemProperty struct.
 */
using UnityEngine;


public class ItemData 
{



}


public struct ItemProperty
{

  public ItemProperty(PropType m_itemType)
    {
    }


}
