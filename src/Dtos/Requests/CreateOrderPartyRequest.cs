/*
 * Input holder for an order party's identifier and name, both defaulting to empty strings.
 */
using DraviTra.Abstractions.Dtos.Requests;

namespace DraviTra.Dtos.Requests;

public class CreateOrderPartyRequest : ICreateOrderPartyRequest
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}
