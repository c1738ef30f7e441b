/*
 * Holds create-order input whose items default to an empty array and party to a new instance, and
 * returns them as the requested types through generic accessors.
 */
using DraviTra.Abstractions.Dtos.Requests;

namespace DraviTra.Dtos.Requests;

public class CreateOrderRequest : ICreateOrderRequest
{
	public Guid? Id { get; set; }
	public string? Number { get; set; }
	public Guid BusinessId { get; set; }

	/// <summary>
	/// Cast throws InvalidCastException when an element is not a TItems.
	/// </summary>
	public TItems[] GetItems<TItems>()
		where TItems : ICreateOrderItemRequest =>
		Items.Cast<TItems>().ToArray();

	/// <summary>
	/// Using as returns null for a mismatched type instead of throwing.
	/// </summary>
	public TParty? GetParty<TParty>()
		where TParty : class, ICreateOrderPartyRequest =>
		Party as TParty;
	
	public CreateOrderItemRequest[] Items { get; set; } = Array.Empty<CreateOrderItemRequest>();
	public CreateOrderPartyRequest Party { get; set; } = new();
}
