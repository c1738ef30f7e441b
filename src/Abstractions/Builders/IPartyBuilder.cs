/*
 * Declares a chainable builder that sets a party's id and name.
 */
using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Builders;

public interface IPartyBuilder
{
    IPartyBuilder WithId(string id);
    IPartyBuilder WithName(string name);
    IParty Build();
}
