/*
 * Loads the XiaoJianJian scene when OnClick is invoked on this object.
 */
using UnityEngine;

public class PressPlay : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		Application.LoadLevel("XiaoJianJian");
	}
}
