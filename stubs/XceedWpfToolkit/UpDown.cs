// Stands in for the Extended WPF Toolkit's numeric up-down boxes (DoubleUpDown, IntegerUpDown): a text box holding a
// nullable number kept within Minimum..Maximum, shown with FormatString, stepped by Increment with the arrow keys,
// raising ValueChanged when the number changes.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// This is a plain TextBox here, with no spinner buttons and no mouse-wheel stepping, so only
    /// the Up and Down keys step the value; the toolkit's up-down controls draw spinner buttons and
    /// can spin with the wheel.
    /// </summary>
    public abstract class UpDownBase<T> : TextBox where T : struct, IComparable<T>, IFormattable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, (d, v) => ((UpDownBase<T>)d).Clamp((T?)v)));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(T?), typeof(UpDownBase<T>));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(T?), typeof(UpDownBase<T>));
        /// <summary>
        /// Increment has no default here, so the arrow keys do nothing until it is set; the toolkit
        /// gives IntegerUpDown and DoubleUpDown an increment of 1.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(nameof(Increment), typeof(T?), typeof(UpDownBase<T>));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(nameof(FormatString), typeof(string), typeof(UpDownBase<T>),
            new PropertyMetadata(string.Empty, (d, e) => ((UpDownBase<T>)d).ShowValue()));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

        private bool showingValue;

        public T? Value { get => (T?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public T? Minimum { get => (T?)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public T? Maximum { get => (T?)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public T? Increment { get => (T?)GetValue(IncrementProperty); set => SetValue(IncrementProperty, value); }
        public string FormatString { get => (string)GetValue(FormatStringProperty); set => SetValue(FormatStringProperty, value); }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        protected abstract bool TryParse(string text, out T value);
        protected abstract T Add(T value, T step);

        private T? Clamp(T? value)
        {
            if (value == null) return null;
            if (Minimum != null && value.Value.CompareTo(Minimum.Value) < 0) return Minimum;
            if (Maximum != null && value.Value.CompareTo(Maximum.Value) > 0) return Maximum;
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (UpDownBase<T>)d;
            box.ShowValue();
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        private void ShowValue()
        {
            showingValue = true;
            Text = Value?.ToString(FormatString, CultureInfo.CurrentCulture) ?? string.Empty;
            showingValue = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (showingValue) return;
            if (string.IsNullOrWhiteSpace(Text)) SetCurrentValue(ValueProperty, null);
            else if (TryParse(Text, out T parsed)) SetCurrentValue(ValueProperty, parsed);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            ShowValue();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Handled || (e.Key != Key.Up && e.Key != Key.Down) || Increment == null) return;
            T step = Increment.Value;
            T current = Value ?? Minimum ?? default(T);
            Value = e.Key == Key.Up ? Add(current, step) : Add(current, Negate(step));
            e.Handled = true;
        }

        protected abstract T Negate(T value);
    }

    public class DoubleUpDown : UpDownBase<double>
    {
        protected override bool TryParse(string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        protected override double Add(double value, double step) => value + step;
        protected override double Negate(double value) => -value;
    }

    public class IntegerUpDown : UpDownBase<int>
    {
        protected override bool TryParse(string text, out int value) => int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        protected override int Add(int value, int step) => value + step;
        protected override int Negate(int value) => -value;
    }
}
