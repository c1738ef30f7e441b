/*
 * Id and name of the party an order request is for.
 */
namespace DraviTra.Abstractions.Dtos.Requests;

public interface ICreateOrderPartyRequest
{
    string Id { get; }
    string Name { get; }
}
