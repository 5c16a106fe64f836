using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 触发添加移动位置点的物体(添加到有触发collider的物体上)
/// </summary>
public class AddNavPos : MonoBehaviour {
	
    /// <summary>
    /// 位置点
    /// </summary>
	public List<Transform> navPos = new List<Transform>();

    /// <summary>
    /// 是否需要随机数
    /// </summary>
	public bool randomOrNot = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// 进入该区域以后添加新的位置点
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Player")) {
			if (randomOrNot) {
				// With randomOrNot set, Random.Range(0, 2) yields 0 or 1, so about half of the
				// entries add no new positions.
				if (Random.Range (0, 2) == 0) {
					return;
				}
			}
			other.GetComponent<Nav> ().RandomSetDestination (navPos);
		}
	}
}
