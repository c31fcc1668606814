/*
 * Drives a test role along a path with the base mover and plays matching animation clips at its
 * behaviour points. Start registers a role for this transform with a new game. StartMove, run from
 * the inspector menu or the on-screen button, starts the path and wires up the callbacks, and
 * Update advances the move each frame. Each callback plays a clip named from cName and schedules
 * ResetAnim.
 */
using UnityEngine;
using System.Collections;

public class BezierMover : PathMover
{
    public float progress = 0;

    public float startTime;
    public Animation roleAnim;
    public string cName = "act_spm";

    void Start()
    {
        Role role = new Role(new RoleData(10101));
        role.thisT = transform;

        GameManager.gameBase = new NormalGame(10000);
        MainGameBase.AddRole(role);
    }

    [ContextMenu("StartMove")]
    public void StartMove()
    {
        Application.targetFrameRate = 30;
        StartMove(FindObjectOfType<PathDatas>());
        startTime = Time.time;

        base.Jump = Jump;
        base.Attack = Attack;
        base.Glide = Glide;
        Hurt = GetHurt;
    }

    void Update()
    {
        UpdateMove();
    }

    public void Jump(BehaviourPoint bp)
    {
        // With cName at "act_spm" this plays "act_spm_jump", waits for that clip's length, then
        // goes back to "act_spm_run".
        roleAnim.Play(cName + "_jump");
        Invoke("ResetAnim", roleAnim[cName + "_jump"].length);
    }

    public void Glide(BehaviourPoint bp)
    {
        roleAnim.Play(cName + "_roll");
        Invoke("ResetAnim", roleAnim[cName + "_roll"].length);
    }

    public void ResetAnim()
    {
        roleAnim.Play(cName + "_run");
    }

    public void GetHurt(BehaviourPoint bp)
    {
        roleAnim.Play(cName + "_gethit");
        Invoke("ResetAnim", 0.6f);
    }

    public void Attack(BehaviourPoint bp)
    {
        roleAnim.Play(cName + "_atk3");
        StartCoroutine(DieAnim(bp.hitObject));
        Invoke("ResetAnim", roleAnim[cName + "_atk3"].length);

    }

    /// <summary>
    /// Flings the hit object for one second, moving it by (-20,20,20) per second; at 30 frames per
    /// second each frame shifts it about 0.67 on every axis.
    /// </summary>
    public IEnumerator DieAnim(Transform obj)
    {
        float time = 1;
        while (time > 0)
        {
            time = time - Time.deltaTime;
            obj.position += new Vector3(-20, 20, 20) * Time.deltaTime;
            obj.eulerAngles = new Vector3(0, 0, 360) * Time.deltaTime;
            yield return 0;
        }
    }

    public void OnGUI()
    {
        if (GUILayout.Button("Start Move", GUILayout.Height(100)))
        {
            StartMove();
        }
        if (GUILayout.Button("Reset", GUILayout.Height(100)))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
