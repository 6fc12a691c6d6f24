using System;

namespace CalreLio.ProjectPublisher.AddIn
{
    /// <summary>
    /// The service provider that ThisAddIn builds at start, for the classes the forms create themselves.
    /// </summary>
    public class Ioc
    {
        private readonly IServiceProvider _serviceProvider;

        public Ioc(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Null until it is set from inside this assembly.
        /// </summary>
        public static Ioc Instance { get; internal set; }

        public T GetService<T>()
        {
            // An unregistered reference type yields null rather than an exception.
            return (T)_serviceProvider.GetService(typeof(T));
        }
    }
}
