/*
 * An ObjectBase that adds only a public Collider reference.
 */
using UnityEngine;

public class NoCharacterBase : ObjectBase
{
    public Collider collider;
}
