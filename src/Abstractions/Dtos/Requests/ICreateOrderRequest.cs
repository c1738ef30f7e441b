namespace DraviTra.Abstractions.Dtos.Requests;

/// <summary>
/// What an order builder needs to create an order: its ids, an optional number, the items and the
/// party.
/// </summary>
public interface ICreateOrderRequest
{
    Guid? Id { get; }
    string? Number { get; }
    Guid BusinessId { get; }

    TItems[] GetItems<TItems>()
        where TItems : ICreateOrderItemRequest;

    TParty? GetParty<TParty>()
        where TParty : class, ICreateOrderPartyRequest;
}
