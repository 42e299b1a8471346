// Stand-in for the Silverlight plug-in's XAML reader, behind Application.LoadComponent. What it
// has no type or property for (row and column definitions, sizes, fonts, margins) is the
// renderer's part and is skipped.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        private readonly object component;
        private readonly Dictionary<string, object> nameScope = new Dictionary<string, object>();

        private XamlLoader(object component)
        {
            this.component = component;
        }

        /// <summary>
        /// The XAML is the resource that the build step embedded under the path after ";component/";
        /// its root element is the component itself.
        /// </summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(";component/")[1];
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                new XamlLoader(component).Fill(component, XDocument.Load(stream).Root);
            }
        }

        private void Fill(object target, XElement element)
        {
            // An element that loaded its own XAML keeps its own name scope.
            if (target is FrameworkElement frameworkElement)
            {
                frameworkElement.NameScope ??= this.nameScope;
            }
            if (target is Storyboard storyboard)
            {
                storyboard.NameScope = this.nameScope;
            }
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == Xaml + "Name")
                {
                    this.nameScope[attribute.Value] = target;
                }
                else if (attribute.Name.Namespace == XNamespace.None)
                {
                    this.SetAttribute(target, attribute.Name.LocalName, attribute.Value);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 1)
                {
                    AddChild(target, this.Create(child));
                }
                else if (parts[1] == "Resources")
                {
                    // Creating a resource puts it into the name scope under its x:Name.
                    foreach (XElement resource in child.Elements())
                    {
                        this.Create(resource);
                    }
                }
                else
                {
                    target.GetType().GetProperty(parts[1])?.SetValue(target, this.Create(child.Elements().First()));
                }
            }
        }

        /// <summary>
        /// "Owner.Prop" calls Owner.SetProp; an event's name hooks the component's method of that
        /// name; any other name sets the property, converted from the text.
        /// </summary>
        private void SetAttribute(object target, string name, string value)
        {
            string[] parts = name.Split('.');
            if (parts.Length == 2)
            {
                MethodInfo setter = this.TypeOf(Presentation + parts[0])?.GetMethod("Set" + parts[1]);
                setter?.Invoke(null, new[] { target, Convert.ChangeType(value, setter.GetParameters()[1].ParameterType) });
                return;
            }
            EventInfo handledEvent = target.GetType().GetEvent(name);
            if (handledEvent != null)
            {
                handledEvent.AddEventHandler(target, Delegate.CreateDelegate(handledEvent.EventHandlerType, this.component, value));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property != null && typeof(IConvertible).IsAssignableFrom(property.PropertyType))
            {
                property.SetValue(target, Convert.ChangeType(value, property.PropertyType));
            }
        }

        private object Create(XElement element)
        {
            Type type = this.TypeOf(element.Name);
            if (type == null)
            {
                return null;
            }
            object created = Activator.CreateInstance(type);
            this.Fill(created, element);
            return created;
        }

        /// <summary>
        /// The presentation namespace names the stand-in's types; clr-namespace:X names X's types
        /// in the component's assembly, whose constructors load their own XAML.
        /// </summary>
        private Type TypeOf(XName name)
        {
            if (name.Namespace == Presentation)
            {
                return typeof(XamlLoader).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name.LocalName);
            }
            if (name.NamespaceName.StartsWith("clr-namespace:"))
            {
                string clrNamespace = name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0];
                return this.component.GetType().Assembly.GetType(clrNamespace + "." + name.LocalName);
            }
            return null;
        }

        /// <summary>
        /// A child goes to Children, else Content, else Child.
        /// </summary>
        private static void AddChild(object target, object child)
        {
            if (child == null)
            {
                return;
            }
            Type type = target.GetType();
            PropertyInfo children = type.GetProperty("Children");
            if (children != null)
            {
                ((IList)children.GetValue(target)).Add(child);
                return;
            }
            (type.GetProperty("Content") ?? type.GetProperty("Child"))?.SetValue(target, child);
        }
    }
}
