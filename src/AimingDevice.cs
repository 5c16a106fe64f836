using UnityEngine;

public class AimingDevice : MonoBehaviour
{
    /// <summary>
    /// 主摄像机的位置
    /// </summary>
    private Transform obj;

    /// <summary>
    /// 玩家位置
    /// </summary>
    private Transform player;

    // Use this for initialization
	void Start ()
	{
	    player = GameObject.FindWithTag("Player").transform;
        obj = GameObject.FindWithTag("MainCamera").transform;
    }
	
	// Update is called once per frame
	void Update ()
	{
        //准心一直对着玩家的头部
	    transform.position = player.position;
	    transform.LookAt(obj);
	}
}
