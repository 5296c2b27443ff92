using UnityEngine;

public class CameraController : MonoBehaviour {

    /// <summary>
    ///  移动速度.
    /// </summary>
    public float speed;

    /// <summary>
    ///  方向.
    /// </summary>
    private Vector3 direct;

    /// <summary>
    ///  目标点.
    /// </summary>
    private Vector3 target;

    /// <summary>
    /// 己方位置.
    /// </summary>
    private Transform playerTrans;

    /// <summary>
    /// 是否允许跟随
    /// </summary>
    public bool allow = false;

    void Start()
    {
        // The offset is the starting camera position lowered by 2.5 units. For example, a camera
        // at (0,5,-10) gives (0,2.5,-10), and the first target is 10 units further along z.
        direct = transform.position - new Vector3(0, 2.5f, 0);
        target = direct + new Vector3(0, 0, 10);
    }
	/// <summary>
	/// 开始新的跟踪目标
	/// </summary>
	/// <param name="newTarget"></param>
    public void NewTarget(Vector3 newTarget)
    {
        // The new target is moved by the offset. With the example above, NewTarget((0,0,3)) aims
        // the camera at (0,2.5,-7).
        target = newTarget + direct;
    }
    void LateUpdate () {

        if (allow)
        {
            // Each frame covers speed*deltaTime of the remaining distance, so the camera eases in.
            // If that product reaches 1 or more, Lerp clamps and the camera jumps straight to the
            // target.
            transform.position = Vector3.Lerp(transform.position, target, speed * Time.deltaTime);
        }
        
    }

}
