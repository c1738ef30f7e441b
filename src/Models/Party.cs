/*
 * Order party with settable identifier and name, both defaulting to empty strings.
 */
using DraviTra.Abstractions.Models;

namespace DraviTra.Models;

public class Party : IParty
{
	public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}
