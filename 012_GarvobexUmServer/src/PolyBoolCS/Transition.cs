/*
 * Holds a transition as two event nodes, before and after, and two status nodes, prev and here.
 */
namespace PolyBoolCS
{
	public struct Transition
	{
		public EventNode before, after;
		public StatusNode prev;
		public StatusNode here;
	}
}
