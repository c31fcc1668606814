/*
 * Scene component for a role: Init binds the Role model to this object and finds or adds an
 * AnimationCtrl, Update drives the role's state check while the game runs, and trigger contacts
 * with monsters or non-role bullets are passed to TriggerEvent.
 */
using UnityEngine;

public class RoleCtrl : MonoBehaviour
{
    public Transform[] skillParents;
    public AnimationCtrl animCtrl;
    public ParticleSystem dustEffect;
    public Transform rootTr;
    public Transform myTransform;

    public Role m_Role;

    public GameObject playerShadow;

    private Collider m_collider;
    public Collider thisCollider
    {
        get
        {
            // Looked up once and cached.
            if (m_collider == null)
            {
                m_collider = GetComponent<Collider>();
            }
            return m_collider;
        }
    }

    public void Init(Role _player)
    {
        myTransform = transform;
        m_Role = _player;
        m_Role.Init(this);
        if (animCtrl == null)
        {
            animCtrl = transform.GetComponentInChildren<AnimationCtrl>();
            if (animCtrl == null)
            {
                // With no AnimationCtrl found, one is added to the child that holds the Animation.
                animCtrl = transform.GetComponentInChildren<Animation>().gameObject.AddComponent<AnimationCtrl>();
            }
        }
    }

    public void Update()
    {
        if (MainGameBase.GameStart)
        {
            if (m_Role == null) return;
            m_Role.CherckType();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        MonsterCtrl monster = other.GetComponent<MonsterCtrl>();  //怪物和角色碰撞
        if (monster != null)
        {
            TriggerEvent.instance.TiggerEnter(monster, m_Role);
        }
        else
        {
            BullteCtrl _bullte = other.GetComponent<BullteCtrl>();
            // Searches the parent chain too, since the collider can sit on a child of the bullet.
            if (_bullte == null) _bullte = other.GetComponentInParent<BullteCtrl>();
            if (_bullte != null)
            {
                // Bullets fired by roles are ignored.
                if (_bullte.bullte.bullteFrom == BullteFrom.Role) return;
                TriggerEvent.instance.TiggerEnter(_bullte, m_Role);
            }
        }
    }
}
