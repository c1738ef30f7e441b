/*
 * Declares a fluent contract for assembling an order: every configuring method returns the builder
 * so calls can be chained, and the chain ends with Build or its asynchronous twin, which hand back
 * the finished IOrder.
 */
using DraviTra.Abstractions.Dtos.Requests;
using DraviTra.Abstractions.Models;
using DraviTra.Abstractions.Services;

namespace DraviTra.Abstractions.Builders;

public interface IOrderBuilder
{
    IOrderBuilder ValidateWith(IOrderValidator validator);
    /// <summary>
    /// Two HasItem overloads exist: one takes a finished item, the other a function that receives
    /// an item builder and returns it configured.
    /// </summary>
    IOrderBuilder HasItem(Func<IItemBuilder, IItemBuilder> itemBuilderFunc);
    IOrderBuilder CalculateTotalWith(IOrderTotalCalculator chargesCalculator);
    IOrderBuilder ValidateChargesWith(IOrderChargesValidator chargesValidator);
    IOrderBuilder Numbered(string number);
    IOrderBuilder Id(Guid id);
    IOrderBuilder OwnedBy(Guid businessId);
    IOrderBuilder HasItem(IItem item);
    IOrderBuilder WithoutItem(IItem item);
    IOrderBuilder Serialized(long serial);
    IOrderBuilder Party(IParty party);
    IOrderBuilder Party(Func<IPartyBuilder, IPartyBuilder> partyBuilderFunc);
    IOrderBuilder CreatedAt(DateTimeOffset createdAt);
    IOrderBuilder Timestamped(DateTimeOffset timestamp);
    IOrderBuilder WithAdditiveCharge<TCharge>(TCharge charge)
        where TCharge : ICharge;
    IOrderBuilder WithSubtractiveCharge<TCharge>(TCharge charge)
        where TCharge : ICharge;
    IOrderBuilder GenerateNumberWith(IOrderNumberGenerator numberGenerator);
    IOrder Build();
    Task<IOrder> BuildAsync();
}
