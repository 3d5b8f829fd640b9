// Stand-in for the MahApps.Metro library, written from this project's callers: a range slider
// holding a lower and an upper value, each kept within Minimum..Maximum and in order.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MahApps.Metro.Controls
{
    public class RangeSlider : Control
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0.0, (d, e) => { d.CoerceValue(MaximumProperty); d.CoerceValue(LowerValueProperty); d.CoerceValue(UpperValueProperty); }));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(100.0, (d, e) => { d.CoerceValue(LowerValueProperty); d.CoerceValue(UpperValueProperty); },
                (d, v) => Math.Max((double)v, ((RangeSlider)d).Minimum)));
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register(nameof(LowerValue), typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => d.CoerceValue(UpperValueProperty),
                (d, v) => Math.Max(((RangeSlider)d).Minimum, Math.Min((double)v, Math.Min(((RangeSlider)d).UpperValue, ((RangeSlider)d).Maximum)))));
        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register(nameof(UpperValue), typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => d.CoerceValue(LowerValueProperty),
                (d, v) => Math.Min(((RangeSlider)d).Maximum, Math.Max((double)v, Math.Max(((RangeSlider)d).LowerValue, ((RangeSlider)d).Minimum)))));
        private static readonly ControlTemplate s_Template = CreateTemplate();

        public RangeSlider()
        {
            Template = s_Template;
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double LowerValue
        {
            get { return (double)GetValue(LowerValueProperty); }
            set { SetValue(LowerValueProperty, value); }
        }

        public double UpperValue
        {
            get { return (double)GetValue(UpperValueProperty); }
            set { SetValue(UpperValueProperty, value); }
        }

        /// <summary>
        /// Two separate Slider controls are stacked, one per value, instead of the single track
        /// with two thumbs that MahApps draws.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(Thumb(nameof(LowerValue)));
            panel.AppendChild(Thumb(nameof(UpperValue)));
            return new ControlTemplate(typeof(RangeSlider)) { VisualTree = panel };
        }

        private static FrameworkElementFactory Thumb(string Path)
        {
            FrameworkElementFactory slider = new FrameworkElementFactory(typeof(Slider));
            slider.SetValue(RangeBase.MinimumProperty, new TemplateBindingExtension(MinimumProperty));
            slider.SetValue(RangeBase.MaximumProperty, new TemplateBindingExtension(MaximumProperty));
            slider.SetBinding(RangeBase.ValueProperty, new Binding(Path) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            return slider;
        }
    }
}
