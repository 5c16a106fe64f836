using UnityEngine;

public class AimingDevice : MonoBehaviour
{
    /// <summary>
    /// 主摄像机的位置
    /// </summary>
    private Transform mainCamera;

    /// <summary>
    /// 玩家位置
    /// </summary>
    private Transform player;

    // Use this for initialization
	void Start ()
	{
	    player = GameObject.FindWithTag("Player").transform;
        mainCamera = GameObject.FindWithTag("MainCamera").transform;
    }
	
	// Update is called once per frame
	void Update ()
	{
        //准心一直对着玩家的头部
	    transform.position = player.position;
	    transform.LookAt(mainCamera);
	}
}
