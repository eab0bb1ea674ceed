/*
 * Declares running an Action through either Invoke or BeginInvoke.
 */
using System;

namespace ValleVex.ManagerUtils
{
	public interface IInvokeHandler 
	{
		void Invoke(Action methodDelegate);
	    void BeginInvoke(Action methodDelegate);
	}
}
