// Stand-in of Silverlight's property system (System.Windows): dependency properties with local values, attached
// properties, and animated values that outrank the local value until their Storyboard stops.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public DependencyProperty Property { get; internal set; }
        public object OldValue { get; internal set; }
        public object NewValue { get; internal set; }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { this.DefaultValue = defaultValue; }
        public PropertyMetadata(PropertyChangedCallback callback) { this.Callback = callback; }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback callback) { this.DefaultValue = defaultValue; this.Callback = callback; }
        internal object DefaultValue;
        internal PropertyChangedCallback Callback;
    }

    public class DependencyProperty
    {
        private static readonly List<DependencyProperty> registered = new List<DependencyProperty>();

        internal string Name;
        internal Type PropertyType;
        internal Type OwnerType;
        internal PropertyMetadata Metadata;
        internal bool Attached;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            var dp = new DependencyProperty { Name = name, PropertyType = propertyType, OwnerType = ownerType, Metadata = typeMetadata };
            lock (registered) registered.Add(dp);
            return dp;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            var dp = Register(name, propertyType, ownerType, defaultMetadata);
            dp.Attached = true;
            return dp;
        }

        internal object DefaultValue
        {
            get
            {
                if (Metadata != null && Metadata.DefaultValue != null) return Metadata.DefaultValue;
                return PropertyType.IsValueType ? Activator.CreateInstance(PropertyType) : null;
            }
        }

        // Finds the property called name that ownerType (or one of its bases) registers.
        internal static DependencyProperty Find(Type ownerType, string name)
        {
            for (Type t = ownerType; t != null; t = t.BaseType)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (registered)
                {
                    var dp = registered.FirstOrDefault(p => p.OwnerType == t && p.Name == name);
                    if (dp != null) return dp;
                }
            }
            return null;
        }

        // Finds a property by its owner's short type name, as property paths and XAML write it ("Canvas.Left").
        internal static DependencyProperty Find(string ownerTypeName, string name)
        {
            Type t = Markup.XamlReader.FindType(ownerTypeName);
            return t == null ? null : Find(t, name);
        }

        public override string ToString() { return OwnerType.Name + "." + Name; }
    }

    public abstract class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> local = new Dictionary<DependencyProperty, object>();
        private readonly Dictionary<DependencyProperty, object> animated = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }

        /// <summary>
        /// Only animated, local and default values are consulted here, where Silverlight also takes
        /// values from styles, templates and inherited properties. The calling thread is not
        /// checked either, while Silverlight throws on access from another thread.
        /// </summary>
        public object GetValue(DependencyProperty dp)
        {
            object v;
            if (animated.TryGetValue(dp, out v)) return v;
            if (local.TryGetValue(dp, out v)) return v;
            return dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            local[dp] = Coerce(dp, value);
            Changed(dp, old);
        }

        internal void SetAnimatedValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            animated[dp] = Coerce(dp, value);
            Changed(dp, old);
        }

        internal void ClearAnimatedValue(DependencyProperty dp)
        {
            if (!animated.ContainsKey(dp)) return;
            object old = GetValue(dp);
            animated.Remove(dp);
            Changed(dp, old);
        }

        internal bool HasLocalValue(DependencyProperty dp) { return local.ContainsKey(dp); }

        /// <summary>
        /// A value of the wrong type is converted to double or int when it is IConvertible, and is
        /// otherwise stored as given, where Silverlight's SetValue rejects it with an exception.
        /// For example, 5 set on a double property reads back as 5.0.
        /// </summary>
        private static object Coerce(DependencyProperty dp, object value)
        {
            if (value == null || dp.PropertyType.IsInstanceOfType(value)) return value;
            if (dp.PropertyType == typeof(double) && value is IConvertible) return Convert.ToDouble(value);
            if (dp.PropertyType == typeof(int) && value is IConvertible) return Convert.ToInt32(value);
            return value;
        }

        private void Changed(DependencyProperty dp, object old)
        {
            object now = GetValue(dp);
            if (Equals(old, now)) return;
            var e = new DependencyPropertyChangedEventArgs { Property = dp, OldValue = old, NewValue = now };
            if (dp.Metadata != null && dp.Metadata.Callback != null) dp.Metadata.Callback(this, e);
        }
    }
}
