/*
 * Registers persistence repositories by applying DatabaseRepositoryConvention to the types in
 * ISiteRepository's namespace within the assembly holding SiteDatabaseRepository; a
 * LookForRegistries scan finds this registry.
 */
using StructureMap;
using Atlas.Um.Bul.Persistence.DatabaseRepositories;
using Atlas.Um.Bul.Persistence.Interfaces;
using Atlas.Um.Bul.Persistence.StructureMap;

// ReSharper disable once CheckNamespace
namespace Atlas.Um.TeamServerService.Bootstrapper
{
	public class RepositoryRegistry : Registry
	{
		public RepositoryRegistry()
		{
			Scan(x =>
			{
				x.AssemblyContainingType<SiteDatabaseRepository>();
				x.IncludeNamespaceContainingType<ISiteRepository>();
				x.With(new DatabaseRepositoryConvention());
			});
		}
	}
}
