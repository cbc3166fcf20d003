/*
 * Sets the CanvasScaler scale so screen height maps against 1920, e.g. 960 pixels gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScreenSet : MonoBehaviour
{
    private CanvasScaler mCanvasScaler;

    void Awake()
    {
        mCanvasScaler = this.GetComponent<CanvasScaler>();
        float scaleFactor = Screen.height / 1920f;
        mCanvasScaler.scaleFactor = scaleFactor;
    }
}
