namespace DraviTra.Abstractions.Models;

/// <summary>
/// The party an order is for. Both values are settable so that a party builder can fill them in.
/// </summary>
public interface IParty
{
    string Id { get; set; }
    string Name { get; set; }
}
