using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using WpfUtil.Collections;

namespace WpfUtil.MarkupExtensions
{
    /// <summary>
    /// Binds to an enum value (<see cref="Path"/>) and gives the resource whose key the mappings
    /// (an <see cref="EnumToTextMappings{TEnum}"/> resource named <see cref="MappingsResource"/>)
    /// give for that value; null when the value has no mapping or the key no resource.
    /// </summary>
    public class EnumToResKey<TEnum> : MarkupExtension
    {
        public EnumToResKey()
        {
        }

        public EnumToResKey(string path, string mappingsResource)
        {
            Path = path;
            MappingsResource = mappingsResource;
        }

        public string Path { get; set; }

        public string MappingsResource { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            var element = target?.TargetObject as FrameworkElement;
            // Inside a template the target is not yet the element: the extension is kept and
            // provides its value when the template is applied.
            if (element == null)
                return this;

            var binding = new Binding(Path) { Converter = new ResourceKeyConverter(element, MappingsResource) };
            return binding.ProvideValue(serviceProvider);
        }

        private sealed class ResourceKeyConverter : IValueConverter
        {
            private readonly FrameworkElement _element;
            private readonly string _mappingsResource;

            public ResourceKeyConverter(FrameworkElement element, string mappingsResource)
            {
                _element = element;
                _mappingsResource = mappingsResource;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is TEnum))
                    return null;
                var mappings = _element.TryFindResource(_mappingsResource) as EnumToTextMappings<TEnum>;
                string key = mappings?.GetText((TEnum)value);
                return key == null ? null : _element.TryFindResource(key);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
