/*
 * Fills one Party through chained setters and, on Build, passes the name and then the id through
 * EnsureNotNullOrWhiteSpace before returning it.
 */
using DraviTra.Abstractions.Builders;
using DraviTra.Abstractions.Models;
using DraviTra.Extensions;
using DraviTra.Models;

namespace DraviTra.Builders;

public class PartyBuilder : IPartyBuilder
{
    /// <summary>
    /// Every Build returns this same instance.
    /// </summary>
    private readonly IParty _party = new Party();
    public IPartyBuilder WithId(string id)
    {
        _party.Id = id;
        return this;
    }

    public IPartyBuilder WithName(string name)
    {
        _party.Name = name;
        return this;
    }

    public IParty Build()
    {
        _party.Name.EnsureNotNullOrWhiteSpace();
        _party.Id.EnsureNotNullOrWhiteSpace();
        return _party;
    }
}
