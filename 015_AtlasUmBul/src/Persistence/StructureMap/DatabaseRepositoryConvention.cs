using System;
using System.Linq;
using StructureMap;
using StructureMap.Graph;
using StructureMap.Graph.Scanning;

namespace Atlas.Um.Bul.Persistence.StructureMap
{
    /// <summary>
    /// Registers each scanned repository interface IXRepository with the class XDatabaseRepository
    /// of the interface's assembly, which may lie outside the scanned namespaces; an interface
    /// without such a class is left alone.
    /// </summary>
    public class DatabaseRepositoryConvention : IRegistrationConvention
    {
        private const string Suffix = "Repository";

        public void ScanTypes(TypeSet types, Registry registry)
        {
            foreach (var interfaceType in types.FindTypes(TypeClassification.Interfaces).Where(IsRepositoryInterface))
            {
                var name = interfaceType.Name.Substring(1, interfaceType.Name.Length - 1 - Suffix.Length) + "Database" + Suffix;
                var repositoryType = interfaceType.Assembly.GetTypes()
                    .FirstOrDefault(type => type.Name == name && !type.IsAbstract && interfaceType.IsAssignableFrom(type));

                if (repositoryType != null)
                {
                    registry.For(interfaceType).Use(repositoryType);
                }
            }
        }

        private static bool IsRepositoryInterface(Type type)
        {
            return type.Name.StartsWith("I") && type.Name.EndsWith(Suffix);
        }
    }
}
