// Stand-in for the NuGet package NumericUpDownLib, which NuGet does not serve here (see README.md): a box in which a
// person edits a float Value; its text and Value stay in step, and ValueChanged is raised when Value changes.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace NumericUpDownLib
{
    public class FloatUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(float), typeof(FloatUpDown),
            new FrameworkPropertyMetadata(0f, (box, e) => ((FloatUpDown)box).OnValueChanged((float)e.OldValue, (float)e.NewValue)));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<float>), typeof(FloatUpDown));

        public FloatUpDown()
        {
            MinWidth = 60;
            Text = "0";
        }

        public float Value
        {
            get => (float)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event RoutedPropertyChangedEventHandler<float> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        void OnValueChanged(float oldValue, float newValue)
        {
            if (!float.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out float shown) || shown != newValue)
                Text = newValue.ToString(CultureInfo.CurrentCulture);
            RaiseEvent(new RoutedPropertyChangedEventArgs<float>(oldValue, newValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (float.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out float typed)) Value = typed;
        }
    }
}
