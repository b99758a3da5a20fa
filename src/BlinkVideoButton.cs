/*
 * Alternates a video-reward button between two configured looks, red and white, every BlinkTime
 * seconds of real time. Each BlinkState bundles the sprites and colours that ChangeGraphics
 * applies in one go to the icons, the count text and its two shadows, the caption and the button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlinkVideoButton : MonoBehaviour
{
    public float BlinkTime;
    public Button Button;
    public Text Caption;
    public Text Count;
    public Shadow CountShadow1;
    public Shadow CountShadow2;
    public Image VideoIcon;
    public Image CoinIcon;

    private void OnEnable()
    {
        // Deactivating the object stops the coroutine, so it starts again each time the object
        // is enabled.
        StartCoroutine(Blink());
    }

    [SerializeField]
    private BlinkState RedState;
    [SerializeField]
    private BlinkState WhiteState;

    private bool IsRedState;

    private IEnumerator Blink()
    {
        while (true)
        {
            // The flag flips before it is used, so the first state shown is red; it is not reset
            // in OnEnable, so a later enable continues from whichever state was last shown.
            IsRedState = !IsRedState;
            BlinkState currentState = IsRedState ? RedState : WhiteState;
            ChangeGraphics(currentState);
            float startTime = Time.realtimeSinceStartup;
            // Waits in real time rather than scaled time, so the blinking continues while the game
            // is paused.
            while (startTime + BlinkTime > Time.realtimeSinceStartup)
            {
                yield return null;
            }
        }
    }
    

    private void ChangeGraphics(BlinkState state)
    {
        CoinIcon.sprite = state.CoinIconSprite;
        VideoIcon.sprite = state.VideoIconSprite;
        Count.color = state.CountColor;
        CountShadow1.effectColor = state.Shadow1Color;
        CountShadow2.effectColor = state.Shadow2Color;
        Caption.color = state.TextColor;

        // The disabled and highlighted states both reuse UpSprite, so only pressing shows a
        // different sprite; image.sprite is also set because SpriteState covers only the
        // transition states.
        Button.spriteState = new SpriteState()
        {
            disabledSprite = state.UpSprite,
            pressedSprite = state.DownSprite,
            highlightedSprite = state.UpSprite
        };
        Button.image.sprite = state.UpSprite;
    }

    [System.Serializable]
    class BlinkState
    {
        public Sprite UpSprite;
        public Sprite DownSprite;
        public Sprite VideoIconSprite;
        public Sprite CoinIconSprite;

        public Color32 TextColor = Color.white;
        public Color32 CountColor = Color.white;
        public Color32 Shadow1Color = Color.white;
        public Color32 Shadow2Color = Color.white;
    }
}
