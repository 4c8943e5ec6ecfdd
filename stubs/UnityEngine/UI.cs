/*
 * Stands in for Unity's UI package, headless: the state of images, sliders and buttons, which
 * the host prints and clicks.
 */
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /** Draws a sprite, whole or filled in part. */
    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        private float _fillAmount = 1;

        public enum Type
        {
            Simple,
            Filled
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }

        /// <summary>How much of a filled image shows, 0 to 1.</summary>
        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Math.Clamp(value, 0, 1);
        }
    }

    /** A bar whose value stays between 0 and its maximum. */
    [RequireComponent(typeof(RectTransform))]
    public class Slider : MonoBehaviour
    {
        private float _maxValue = 1;
        private float _value;

        public float maxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                this.value = _value;
            }
        }

        public float value
        {
            get => _value;
            set => _value = Math.Clamp(value, 0, Math.Max(_maxValue, 0));
        }
    }

    /** A button whose click invokes onClick. */
    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
