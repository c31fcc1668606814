/*
 * Drives a fired bullet each frame: it ages the bullet, destroys it when it falls behind the
 * player, runs too far ahead or outlives persist, and otherwise calls the bullet's move delegate.
 */
using UnityEngine;

public class BullteCtrl : MonoBehaviour
{
    public Bullte bullte;
    public Transform thisT;
    //击中碰撞
    public Collider selfCollider;

    void Awake()
    {
        if (selfCollider != null)
        {

            // Colliders start disabled so nothing registers a hit before Fire enables them.
            selfCollider.enabled = false;

        }

    }

    void Start()
    {
        if (bullte == null) return;
    }

    void Update()
    {
        if (!MainGameBase.GameStart) return;
        if (bullte == null || !bullte.isFire || bullte.effect == null) return;
        if (bullte.fromCharacter == null) return;
        bullte.detalTime += Time.deltaTime;
        if (bullte.bullteFrom == BullteFrom.Monster)
        {
            if (transform.position.z < GameManager.instance.playerParent.position.z - 5f)
            {
                BullteManager.DestroyBullte(this);
            }
        }
        else if (bullte.bullteFrom == BullteFrom.Role)
        {
            // Role bullets with persist 0 are removed beyond 50 units ahead of the role; a nonzero
            // persist caps lifetime in seconds instead, so persist 3 destroys after 3 s.
            if (thisT.position.z - RoleMoveCtrl.instance.thisT.position.z > 50f && bullte.persist == 0)
                BullteManager.DestroyBullte(this);
        }

        if (bullte.persist != 0)
        {
            if (bullte.detalTime > bullte.persist)
            {
                BullteManager.DestroyBullte(this);
            }
        }

        // Checked again because DestroyBullte above clears isFire.
        if (bullte == null || !bullte.isFire) return;
        if (Time.timeScale == 0f || CameraCtrl.isCloseUp) return;
        if (bullte.bullteMoveEvent != null)
        {
            bullte.bullteMoveEvent();
        }
    }
}
