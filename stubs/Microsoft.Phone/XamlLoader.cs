// Part of the stand-in for the phone's framework: reads a component's XAML only for what the app's
// code relies on (named elements, resources, lifetime objects, event handlers, string properties and
// {Binding P, Source={StaticResource K}}). Layout, fonts, styles and icons are ignored.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal sealed class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static readonly Regex Binding = new Regex(@"^\{Binding (\w+), Source=\{StaticResource (\w+)\}\}$");

        private readonly object component;

        internal XamlLoader(object component)
        {
            this.component = component;
        }

        /// <summary>
        /// Reads the XAML embedded in the assembly under the path, or null when there is none.
        /// </summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XElement.Load(stream);
            }
        }

        internal void Load(XElement root)
        {
            this.Apply(this.component, root);
        }

        /// <summary>
        /// Sets the attributes on the target, which is null for a skipped element, and walks the children.
        /// </summary>
        private void Apply(object target, XElement element)
        {
            if (target != null)
            {
                foreach (XAttribute attribute in element.Attributes())
                {
                    this.Set(target, attribute);
                }
            }
            ContentPropertyAttribute content = target == null ? null : target.GetType().GetCustomAttribute<ContentPropertyAttribute>();
            PropertyInfo contentProperty = content == null ? null : target.GetType().GetProperty(content.Name);
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    this.Place(target, contentProperty, child);
                }
                else
                {
                    PropertyInfo property = target == null ? null : target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1));
                    foreach (XElement item in child.Elements())
                    {
                        this.Place(target, property, item);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the element when its type is known and puts it into the parent's property: under its
        /// x:Key in a dictionary, at the end of a list, or as the value.
        /// </summary>
        private void Place(object parent, PropertyInfo property, XElement element)
        {
            Type type = this.Resolve(element.Name);
            object created = type == null ? null : Activator.CreateInstance(type);
            this.Apply(created, element);
            if (created == null || property == null)
            {
                return;
            }
            object value = property.GetValue(parent, null);
            if (value is IDictionary)
            {
                ((IDictionary)value).Add(element.Attribute(X + "Key").Value, created);
            }
            else if (value is IList)
            {
                ((IList)value).Add(created);
            }
            else
            {
                property.SetValue(parent, created, null);
            }
        }

        private void Set(object target, XAttribute attribute)
        {
            string name = attribute.Name.LocalName;
            if (attribute.Name == X + "Name")
            {
                FrameworkElement scope = this.component as FrameworkElement;
                if (scope != null)
                {
                    scope.Names[attribute.Value] = target;
                }
                return;
            }
            if (attribute.Name.Namespace != XNamespace.None || name.Contains("."))
            {
                return;
            }

            EventInfo handled = target.GetType().GetEvent(name);
            if (handled != null)
            {
                MethodInfo handler = this.component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, this.component, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
            {
                return;
            }
            Match binding = Binding.Match(attribute.Value);
            if (binding.Success)
            {
                object source = Application.Current.Resources[binding.Groups[2].Value];
                property.SetValue(target, source.GetType().GetProperty(binding.Groups[1].Value).GetValue(source, null), null);
            }
            else if (property.PropertyType == typeof(string))
            {
                property.SetValue(target, attribute.Value, null);
            }
        }

        /// <summary>
        /// Finds the type of an element: Silverlight's controls in this stand-in, or a clr-namespace
        /// type in the named assembly (the component's when none is named); null for any other.
        /// </summary>
        private Type Resolve(XName name)
        {
            if (name.NamespaceName == Presentation)
            {
                return typeof(Application).Assembly.GetType("System.Windows.Controls." + name.LocalName);
            }
            if (!name.NamespaceName.StartsWith("clr-namespace:"))
            {
                return null;
            }
            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(new[] { ";assembly=" }, StringSplitOptions.None);
            Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1]) : this.component.GetType().Assembly;
            return assembly.GetType(parts[0] + "." + name.LocalName);
        }
    }
}
