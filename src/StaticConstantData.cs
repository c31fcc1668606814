/*
 * Stores one id, type and number triple, set either through the constructor or through the
 * properties. The column attributes sit on the private fields, and each public property reads and
 * writes its field directly.
 */
using UnityEngine;

public class StaticConstantData {

    /// <summary>
    /// The doc comment below lists all three columns, but it is attached only to id.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "id" })]//id
    /// <summary>
    ///使用的id种类
    ///""id""：使用的id种类
    ///""type""：配置类型
    ///""number""：配置数值
    ///</summary>
    private int id;

    [ColumnMatachingAttribute(new string[] { "type" })]//type
    /// <summary>
    ///配置类型
    ///</summary>
    private int type;

    [ColumnMatachingAttribute(new string[] { "number" })]//number
    /// <summary>
    ///配置数值
    ///</summary>
    private int number;


    /// <summary>
    /// The parameterless constructor leaves id, type and number at 0.
    /// </summary>
    public StaticConstantData(){}

    /// <summary>
    /// This constructor assigns through the properties, which write the same private fields the
    /// attributes mark.
    /// </summary>
    public StaticConstantData(int id, int type, int number)
    {
        this.Id = id;
        this.Type = type;
        this.Number = number;
     }

    public int Id{
        get{return id;}
        set{id=value;}
    }
    public int Type{
        get{return type;}
        set{type=value;}
    }
    public int Number{
        get{return number;}
        set{number=value;}
    }
}
