/*
 * Makes this button the selected one of a pair when it is pressed. It raises its sprite and label
 * depth above the partner, sizes itself to OnPix and shows MyLabel, while the partner shrinks to
 * OffPix and hides SwLabel.
 */
using UnityEngine;

public class ButtonSW : MonoBehaviour
{
    public UISprite MyButton;
    public UISprite SwButton;

    public UILabel MyButtonTxt;
    public UILabel SwButtonTxt;

    public GameObject MyLabel;
    public GameObject SwLabel;

    public Vector2 OnPix;
    public Vector2 OffPix;

    /// <summary>
    /// 呼叫onpress後只能控制自己
    /// </summary>
    public void OnPress(bool pressed)
    {
        // Release events are ignored, so the switch happens on press-down.
        if (!pressed)
        {
            return;
        }

        MyButton.depth = 5;
        MyButtonTxt.depth = 6;
        MyButton.width = (int)OnPix.x;
        MyButton.height = (int)OnPix.y;
        MyLabel.SetActive(true);

        SwButton.depth = 3;
        SwButtonTxt.depth = 4;
        SwButton.width = (int)OffPix.x;
        SwButton.height = (int)OffPix.y;
        SwLabel.SetActive(false);
    }
}
