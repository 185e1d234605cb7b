// Stand-in for the RangeSlider library's RangeSliderView: a two-handle slider over [MinValue, MaxValue]
// that keeps its values and reports each change of a handle.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace RangeSlider
{
    public class RangeSliderView : View
    {
        private float _minValue;
        private float _maxValue = 100f;
        private float _leftValue;
        private float _rightValue = 100f;

        public RangeSliderView(Context context)
            : base(context)
        {
        }

        public RangeSliderView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RangeSliderView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        // Raised with the new value whenever a handle moves, whether by the user or by code; not raised
        // when a value is set to what it already is, so a handler may set the value back without looping.
        public event Action<float> LeftValueChanged;

        public event Action<float> RightValueChanged;

        public int Step { get; set; }

        // A handle that sat at an end of the range follows that end when the range changes; the others are
        // kept inside the new range.
        public float MinValue
        {
            get { return _minValue; }
            set
            {
                bool leftAtMin = _leftValue <= _minValue;
                _minValue = value;
                if (_maxValue < _minValue)
                {
                    _maxValue = _minValue;
                }
                UpdateRight(_rightValue);
                UpdateLeft(leftAtMin ? _minValue : _leftValue);
            }
        }

        public float MaxValue
        {
            get { return _maxValue; }
            set
            {
                bool rightAtMax = _rightValue >= _maxValue;
                _maxValue = value;
                if (_minValue > _maxValue)
                {
                    _minValue = _maxValue;
                }
                UpdateLeft(_leftValue);
                UpdateRight(rightAtMax ? _maxValue : _rightValue);
            }
        }

        // Kept within [MinValue, RightValue].
        public float LeftValue
        {
            get { return _leftValue; }
            set { UpdateLeft(value); }
        }

        // Kept within [LeftValue, MaxValue].
        public float RightValue
        {
            get { return _rightValue; }
            set { UpdateRight(value); }
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}", _leftValue, _rightValue);
        }

        private void UpdateLeft(float value)
        {
            float clamped = Math.Max(_minValue, Math.Min(value, Math.Min(_rightValue, _maxValue)));
            if (clamped == _leftValue)
            {
                return;
            }
            _leftValue = clamped;
            LeftValueChanged?.Invoke(clamped);
        }

        private void UpdateRight(float value)
        {
            float clamped = Math.Min(_maxValue, Math.Max(value, Math.Max(_leftValue, _minValue)));
            if (clamped == _rightValue)
            {
                return;
            }
            _rightValue = clamped;
            RightValueChanged?.Invoke(clamped);
        }
    }
}
