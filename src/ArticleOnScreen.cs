using UnityEngine;
using System.Collections;

public class ArticleOnScreen : MonoBehaviour {
    private MeshRenderer meshRenderer;

	// Use this for initialization
	void Start () {
	    meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 显示水果破裂效果
    /// </summary>
    public void Show()
    {
        meshRenderer.enabled = true;
        StartCoroutine(ShowEnd(1));
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator ShowEnd(float time)
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        meshRenderer.enabled = false;
        StopCoroutine("ShowEnd");
    }
}
