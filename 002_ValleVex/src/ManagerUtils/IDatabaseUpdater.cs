/*
 * Declares UpdateDatabase, a single parameterless update operation.
 */
namespace ValleVex.ManagerUtils
{
	public interface IDatabaseUpdater
	{
		void UpdateDatabase();
	}
}
