using System;

namespace VallezaFramework
{
    /// <summary>
    /// Marks a scene component's method as a listener of the event named after the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AddListenerEventAttribute : Attribute
    {
    }
}
