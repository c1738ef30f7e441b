/*
 * Guard that throws InvalidDataException when a Guid is empty, naming the caller's argument
 * expression in the message.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace DraviTra.Extensions;

internal static class GuidExtensions
{
	internal static void EnsureNotDefaultOrEmpty(this Guid guid,
		[CallerArgumentExpression(nameof(guid))] string? caller = null)
	{
		if (guid == default || guid == Guid.Empty)
			throw new InvalidDataException(caller + " cannot be empty");
	}
}
