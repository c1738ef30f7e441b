/*
 * Assembles an order by writing straight into one Order instance held by the builder: setters
 * change its fields, items are keyed by Id, and charges are grouped in lists per currency. Build
 * and BuildAsync share one sequence. Totals are recomputed, and a number is generated only when
 * none was set. Local checks then fill in a missing id and dates and require a business id, items
 * and a party. Charges validators run next, then the registered order validators. The request
 * constructor feeds a create-order request through the same setters. Every Build call returns the
 * same Order object, so later changes reach an order already handed out.
 */
using System.Diagnostics.CodeAnalysis;
using DraviTra.Abstractions.Builders;
using DraviTra.Abstractions.Dtos.Requests;
using DraviTra.Abstractions.Models;
using DraviTra.Abstractions.Services;
using DraviTra.Extensions;
using DraviTra.Models;
using DraviTra.Services;

namespace DraviTra.Builders;

public class OrderBuilder : IOrderBuilder
{
    private IOrderTotalCalculator? _totalCalculator;
    private IOrderNumberGenerator? _numberGenerator;
    private readonly Order _order = new();
    private readonly List<IOrderValidator> _validators = new();
    private readonly List<IOrderChargesValidator> _chargesValidators = new();

    public OrderBuilder()
    {
        // no-op
    }

    /// <summary>
    /// A missing request Id becomes a new Guid here, while a blank Number is left unset so that
    /// Build generates one. The party goes through PartyBuilder, whose Build checks its name and
    /// id, and each item request goes through BuildItems.
    /// </summary>
    public OrderBuilder(ICreateOrderRequest request)
    {
        var party = request.GetParty<ICreateOrderPartyRequest>();
        Id(request.Id ?? Guid.NewGuid());
        if (!string.IsNullOrWhiteSpace(request.Number))
            Numbered(request.Number);
        OwnedBy(request.BusinessId);
        Party(partyBuilder => BuildParty(partyBuilder, party));
        BuildItems(request.GetItems<ICreateOrderItemRequest>());
    }

    public IOrder Build()
    {
        // Totals come first so that the charges validators inside Validate see them. The number
        // generator, however, runs before the missing id and dates are filled in, so when those
        // were never set it sees an empty Guid and default timestamps.
        HandleTotal();
        HandleNumber();
        Validate();
        return _order;
    }

    public async Task<IOrder> BuildAsync()
    {
        HandleTotal();
        await HandleNumberAsync();
        await ValidateAsync();
        return _order;
    }

    public IOrderBuilder ValidateWith(IOrderValidator validator)
    {
        if (validator is null) throw new ArgumentNullException(nameof(validator));
        _validators.Add(validator);
        return this;
    }

    public IOrderBuilder HasItem(Func<IItemBuilder, IItemBuilder> itemBuilderFunc)
    {
        // Items are keyed by their Id, so adding a second item with the same Id replaces the first
        // rather than adding another line.
        var item = itemBuilderFunc(new ItemBuilder()).Build();
        _order.ItemsDict[item.Id] = item;
        return this;
    }

    public IOrderBuilder CalculateTotalWith(IOrderTotalCalculator chargesCalculator)
    {
        if (chargesCalculator is null) throw new ArgumentNullException(nameof(chargesCalculator));
        _totalCalculator = chargesCalculator;
        return this;
    }

    public IOrderBuilder ValidateChargesWith(IOrderChargesValidator chargesValidator)
    {
        if (chargesValidator is null) throw new ArgumentNullException(nameof(chargesValidator));
        _chargesValidators.Add(chargesValidator);
        return this;
    }

    public IOrderBuilder Numbered(string number)
    {
        number.EnsureNotNullOrWhiteSpace();
        // A number given with surrounding spaces is stored without them.
        _order.Number = number.Trim();
        return this;
    }

    public IOrderBuilder Id(Guid id)
    {
        _order.Id = id;
        return this;
    }

    public IOrderBuilder OwnedBy(Guid businessId)
    {
        _order.BusinessId = businessId;
        return this;
    }

    public IOrderBuilder HasItem(IItem item)
    {
        _order.ItemsDict[item.Id] = item;
        return this;
    }

    public IOrderBuilder WithoutItem(IItem item)
    {
        // Removal is by Id, so any stored item sharing that Id is dropped, not only this instance.
        _order.ItemsDict.Remove(item.Id);
        return this;
    }

    public IOrderBuilder Serialized(long serial)
    {
        _order.Serial = serial;
        return this;
    }

    public IOrderBuilder Party(IParty party)
    {
        _order.Party = party;
        return this;
    }

    public IOrderBuilder Party(Func<IPartyBuilder, IPartyBuilder> partyBuilderFunc)
    {
        _order.Party = partyBuilderFunc(new PartyBuilder()).Build();
        return this;
    }

    public IOrderBuilder CreatedAt(DateTimeOffset createdAt)
    {
        _order.CreatedAt = createdAt;
        return this;
    }

    public IOrderBuilder Timestamped(DateTimeOffset timestamp)
    {
        _order.Timestamp = timestamp;
        return this;
    }

    public IOrderBuilder WithAdditiveCharge<TCharge>(TCharge charge)
        where TCharge : ICharge
    {
        charge.Amount.EnsureGreaterThan(0, "charge.Amount");
        charge.Currency.EnsureActualLength(3, "charge.Currency");
        // Charges are bucketed by their Currency string. The list for a currency is created with
        // its first charge, so two USD charges end up in one list.
        if (!_order.AdditiveChargesPerCurrencyDict.ContainsKey(charge.Currency))
            _order.AdditiveChargesPerCurrencyDict[charge.Currency] = new List<ICharge>();

        _order.AdditiveChargesPerCurrencyDict[charge.Currency].Add(charge);
        return this;
    }

    public IOrderBuilder WithSubtractiveCharge<TCharge>(TCharge charge)
        where TCharge : ICharge
    {
        charge.Amount.EnsureGreaterThan(0, "charge.Amount");
        charge.Currency.EnsureActualLength(3, "charge.Currency");
        if (!_order.SubtractiveChargesPerCurrencyDict.ContainsKey(charge.Currency))
            _order.SubtractiveChargesPerCurrencyDict[charge.Currency] = new List<ICharge>();

        _order.SubtractiveChargesPerCurrencyDict[charge.Currency].Add(charge);
        return this;
    }

    public IOrderBuilder GenerateNumberWith(IOrderNumberGenerator numberGenerator)
    {
        if (numberGenerator is null) throw new ArgumentNullException(nameof(numberGenerator));
        _numberGenerator = numberGenerator;
        return this;
    }

    private void EnsureValidId()
    {
        // Only an empty id is replaced; an id set through Id or the request is kept.
        if (_order.Id == default || _order.Id == Guid.Empty)
        {
            _order.Id = Guid.NewGuid();
        }
    }

    private void ValidateParty()
    {
        if (_order.Party is null)
        {
            throw new InvalidDataException("Party is not set");
        }

        _order.Party.Id.EnsureNotNullOrWhiteSpace();
        _order.Party.Name.EnsureNotNullOrWhiteSpace();
    }

    private void EnsureValidDateTimes()
    {
        if (_order.CreatedAt == default || _order.CreatedAt <= DateTimeOffset.MinValue ||
            _order.CreatedAt >= DateTimeOffset.MaxValue)
        {
            _order.CreatedAt = DateTimeOffset.UtcNow;
        }

        // This runs after the CreatedAt correction, so an unset Timestamp copies the settled
        // CreatedAt. When neither was set, both end up holding the same UtcNow value.
        if (_order.Timestamp == default || _order.Timestamp <= DateTimeOffset.MinValue ||
            _order.Timestamp >= DateTimeOffset.MaxValue)
        {
            _order.Timestamp = _order.CreatedAt;
        }
    }

    private void Validate()
    {
        LocalValidation();
        ExternalValidation();
    }

    private Task ValidateAsync()
    {
        LocalValidation();
        return ExternalValidationAsync();
    }

    private void ExternalValidation()
    {
        // Validators run in registration order, and the first one that returns false throws, so
        // later ones are not called.
        foreach (var validator in _validators)
        {
            if (validator.IsValid(_order) == false)
            {
                throw new InvalidOperationException("Order is not valid");
            }
        }
    }

    private async Task ExternalValidationAsync()
    {
        foreach (var validator in _validators)
        {
            if (await validator.IsValidAsync(_order) == false)
            {
                throw new InvalidOperationException("Order is not valid");
            }
        }
    }

    /// <summary>
    /// Id and dates are repaired rather than rejected, while the business id, item count and party
    /// are required. Charges validators run last, after those defaults exist.
    /// </summary>
    private void LocalValidation()
    {
        EnsureValidId();
        _order.BusinessId.EnsureNotDefaultOrEmpty();
        _order.ItemsDict.Count.EnsurePositive();
        ValidateParty();
        EnsureValidDateTimes();
        ValidateCharges();
    }

    private void ValidateCharges()
    {
        foreach (var validator in _chargesValidators)
        {
            if (validator.Validate(_order) == false)
            {
                throw new InvalidOperationException("Charges are not valid");
            }
        }
    }

    private void HandleTotal()
    {
        // Clearing first keeps currencies from an earlier Build out of the result if items or
        // charges changed since. The default calculator is created once and kept in the field.
        _order.TotalPerCurrencyDict.Clear();
        _totalCalculator ??= new BasicOrderTotalCalculator();

        foreach (var (currency, total) in _totalCalculator.Calculate(_order))
        {
            _order.TotalPerCurrencyDict[currency] = total;
        }
    }

    private void HandleNumber()
    {
        // An explicit number always wins. The generator, which defaults to the random one and is
        // then kept in the field, is consulted only for a blank number.
        if (!string.IsNullOrWhiteSpace(_order.Number)) return;

        // Generate number
        _numberGenerator ??= new RandomOrderNumberGenerator();
        _order.Number = _numberGenerator.Generate(_order);
    }

    private async Task HandleNumberAsync()
    {
        if (!string.IsNullOrWhiteSpace(_order.Number)) return;

        // Generate number
        _numberGenerator ??= new RandomOrderNumberGenerator();
        _order.Number = await _numberGenerator.GenerateAsync(_order);
    }

    private static IItemBuilder BuildItem<TRequest>(
        IItemBuilder builder,
        TRequest request)
        where TRequest : ICreateOrderItemRequest
    {
        // Required fields are copied unconditionally. Discounts and given quantity are applied
        // only when the request has a value, so a null leaves the item builder untouched for that
        // field.
        builder = builder
            .Currency(request.Currency)
            .PricedAt(request.Price)
            .Quantity(request.Quantity)
            .Taxed(request.Tax)
            .Id(request.Id)
            .Named(request.Name)
            .ExternalId(request.ExternalId);

        if (request.AbsoluteDiscount.HasValue)
            builder = builder.WithAbsoluteDiscount(request.AbsoluteDiscount.Value);

        if (request.PercentageDiscount.HasValue)
            builder = builder.WithPercentageDiscount(request.PercentageDiscount.Value);

        if (request.GivenQuantity.HasValue)
            builder = builder.GivenQuantity(request.GivenQuantity.Value);

        return builder;
    }

    private static IPartyBuilder BuildParty<TRequest>(IPartyBuilder builder, TRequest request)
        where TRequest : ICreateOrderPartyRequest
    {
        return builder
            .WithId(request.Id)
            .WithName(request.Name);
    }

    private void BuildItems<TRequest>(IEnumerable<TRequest> requests)
        where TRequest : ICreateOrderItemRequest
    {
        // Each request becomes one item via HasItem, so a later request with the same Id
        // overwrites an earlier one.
        foreach (var request in requests)
        {
            HasItem(itemBuilder => BuildItem(itemBuilder, request));
        }
    }
}
