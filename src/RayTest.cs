using UnityEngine;

/// <summary>
/// Throws the item where the player touches (on the AimingDevice).
/// </summary>
public class RayTest : MonoBehaviour
{
    /// <summary>
    /// The screen point last touched
    /// </summary>
    private Vector3 lastTouchPos;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && GameObject.FindWithTag("MainCamera").GetComponent<PressKeyToPlayAnim>().CanShoot())
        {
            lastTouchPos = Input.mousePosition;
            GameObject.FindWithTag("GameController").GetComponent<Article>().NotHitPlayer();
        }
    }

    public Vector3 GetLastTouchPos()
    {
        return lastTouchPos;
    }
}
