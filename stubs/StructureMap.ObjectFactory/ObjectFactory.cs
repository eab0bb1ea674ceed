// Stand-in for StructureMap 2/3's static ObjectFactory: one process-wide StructureMap 4 Container.
namespace StructureMap
{
    public static class ObjectFactory
    {
        private static Container _container;

        /// <summary>
        /// Replaces the container with a new one built from the given configuration.
        /// </summary>
        public static void Initialize(Action<ConfigurationExpression> action)
        {
            _container = new Container(action);
        }

        public static T GetInstance<T>()
        {
            return _container.GetInstance<T>();
        }
    }
}
