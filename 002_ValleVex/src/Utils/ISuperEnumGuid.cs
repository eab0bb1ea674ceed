/*
 * Declares a read-only Guid Id.
 */
using System;

namespace ValleVex.Utils
{
	public interface ISuperEnumGuid
	{
		Guid Id { get; }
	}
}
