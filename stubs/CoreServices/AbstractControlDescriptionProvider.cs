// Stands in for the maker's shared library: the type description provider that lets the designer show an abstract control.
using System;
using System.ComponentModel;

namespace CoreServices
{
    /// <summary>
    /// Describes the abstract control TAbstract as its concrete base TBase, so that a designer,
    /// which has to create an instance of the type it shows, creates a TBase instead.
    /// </summary>
    public class AbstractControlDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
    {
        public AbstractControlDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(TAbstract)))
        {
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            return (objectType == typeof(TAbstract)) ? typeof(TBase) : base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            return base.CreateInstance(provider, (objectType == typeof(TAbstract)) ? typeof(TBase) : objectType, argTypes, args);
        }
    }
}
