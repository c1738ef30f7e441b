/*
 * Exercises the order, item and party builders, both fluent and from a request, checking
 * per-currency totals, numbering, charges and the exception each failed check throws. ValidOrder
 * passes every check, so each test alters only what it examines, while the stubs at the end expose
 * which path a build took.
 */
using DraviTra.Abstractions.Builders;
using DraviTra.Abstractions.Models;
using DraviTra.Abstractions.Services;
using DraviTra.Builders;
using DraviTra.Dtos.Requests;
using DraviTra.Models;

namespace DraviTra.Tests;

public class OrderBuilderTests
{
    /// <summary>
    /// A non-empty business id, a full party and one USD item of 10, so the USD total is 10; each
    /// call gives a fresh builder.
    /// </summary>
    private static IOrderBuilder ValidOrder() => new OrderBuilder()
        .OwnedBy(Guid.NewGuid())
        .Party(party => party.WithId("P-1").WithName("Acme"))
        .HasItem(item => item.Named("Pen").Currency("USD").PricedAt(10m).Quantity(1));

    [Fact]
    public void Build_ReturnsTheOrderAsSet_WithTotalsAndAGeneratedNumber()
    {
        var id = Guid.NewGuid();
        var businessId = Guid.NewGuid();
        // Only CreatedAt is set, yet Timestamp is expected to equal it as well.
        var createdAt = new DateTimeOffset(2026, 3, 1, 9, 30, 0, TimeSpan.Zero);

        var order = new OrderBuilder()
            .Id(id)
            .OwnedBy(businessId)
            .Serialized(42)
            .CreatedAt(createdAt)
            .Party(party => party.WithId("P-1").WithName("Acme"))
            .HasItem(item => item.Named("Pen").Currency("usd").PricedAt(2.5m).Quantity(4))
            .HasItem(item => item.Named("Book").Currency("EUR").PricedAt(12m).Quantity(1))
            .Build();

        Assert.Equal(id, order.Id);
        Assert.Equal(businessId, order.BusinessId);
        Assert.Equal(42, order.Serial);
        Assert.Equal(createdAt, order.CreatedAt);
        Assert.Equal(createdAt, order.Timestamp);
        Assert.Equal(("P-1", "Acme"), (order.Party.Id, order.Party.Name));
        Assert.Equal(new[] { "Pen", "Book" }, order.Items.Select(i => i.Name));
        // Lower-case usd comes back as key USD; 2.5 times 4 gives 10.
        Assert.Equal(10m, order.TotalPerCurrency["USD"]);
        Assert.Equal(12m, order.TotalPerCurrency["EUR"]);
        // Neither a number nor a generator is set, so the order carries a generated
        // eight-character number.
        Assert.Equal(8, order.Number.Length);
    }

    [Fact]
    public async Task BuildAsync_UsesTheAsyncGeneratorAndValidator()
    {
        // The sync IsValid says false, yet BuildAsync succeeds and takes ASYNC, so it uses the
        // async generator and validator.
        var order = await ValidOrder()
            .GenerateNumberWith(new NumberGenerator("SYNC", "ASYNC"))
            .ValidateWith(new Validator(isValid: false, isValidAsync: true))
            .BuildAsync();
        Assert.Equal("ASYNC", order.Number);

        var refused = ValidOrder().ValidateWith(new Validator(isValid: true, isValidAsync: false));
        await Assert.ThrowsAsync<InvalidOperationException>(refused.BuildAsync);
    }

    [Fact]
    public async Task RequestConstructor_TakesItemsPartyAndNumberFromTheRequest()
    {
        var request = new CreateOrderRequest
        {
            Id = Guid.NewGuid(),
            Number = "  R-7 ",
            BusinessId = Guid.NewGuid(),
            Party = new CreateOrderPartyRequest { Id = "P-9", Name = "Globex" },
            Items =
            [
                new CreateOrderItemRequest
                {
                    // TotalQuantity 3 is Quantity 2 plus GivenQuantity 1; Total 11 equals 24
                    // halved by the 0.5 discount, less 2, plus 1 tax; the GBP order total 24 is 12
                    // times 2, before those adjustments.
                    Name = "Stapler", Currency = "gbp", Price = 12m, Quantity = 2, Tax = 1m,
                    AbsoluteDiscount = 2m, PercentageDiscount = 0.5m, GivenQuantity = 1, ExternalId = " X-1 ",
                },
            ],
        };

        var order = await new OrderBuilder(request).BuildAsync();

        Assert.Equal(request.Id, order.Id);
        Assert.Equal(request.BusinessId, order.BusinessId);
        Assert.Equal("R-7", order.Number);
        Assert.Equal(("P-9", "Globex"), (order.Party.Id, order.Party.Name));
        var item = Assert.Single(order.Items);
        Assert.Equal(("Stapler", "GBP", "X-1"), (item.Name, item.Currency, item.ExternalId));
        Assert.Equal((3m, 11m), (item.TotalQuantity, item.Total));
        // The request item has no Id, yet the built item must get a non-empty one.
        Assert.NotEqual(Guid.Empty, item.Id);
        Assert.Equal(24m, order.TotalPerCurrency["GBP"]);

        // A whitespace-only request number counts as none and is replaced by a generated one,
        // whereas Numbered throws.
        request.Number = "   ";
        Assert.Equal(8, new OrderBuilder(request).Build().Number.Length);
    }

    [Fact]
    public void ChargesAreGroupedPerCurrencyAndApplied_ByTheDefaultOrAGivenCalculator()
    {
        var order = ValidOrder()
            .WithAdditiveCharge(new ShippingCharge("USD", 3m))
            .WithAdditiveCharge(new VATCharge("USD", 2m))
            .WithSubtractiveCharge(new AbsoluteDiscountCharge("USD", 4m))
            .WithSubtractiveCharge(new PercentageDiscountCharge("EUR", 5m))
            .Build();

        // USD: item 10 plus 3 shipping and 2 VAT, less 4, gives 11; EUR has no items, so the
        // subtracted 5, taken as a plain amount, gives -5.
        Assert.Equal(11m, order.TotalPerCurrency["USD"]);
        Assert.Equal(-5m, order.TotalPerCurrency["EUR"]);
        Assert.Equal(2, order.AdditiveChargesPerCurrency["USD"].Length);
        Assert.Equal(new[] { 3m, 2m, 4m, 5m }, order.Charges.Select(c => c.Amount));

        // A supplied calculator's result replaces the default totals outright, even with a
        // currency the order never uses.
        var custom = ValidOrder().CalculateTotalWith(new FixedCalculator()).Build();
        Assert.Equal(FixedCalculator.Totals, custom.TotalPerCurrency);
    }

    [Fact]
    public void Charges_RefuseAZeroAmountOrANonThreeLetterCurrency()
    {
        // Both refusals happen as the charge is added, before any Build.
        Assert.Throws<ArgumentOutOfRangeException>(() => ValidOrder().WithAdditiveCharge(new HandlingCharge("USD", 0m)));
        Assert.Throws<ArgumentOutOfRangeException>(() => ValidOrder().WithSubtractiveCharge(new SurchargeCharge("US", 1m)));
    }

    [Fact]
    public void Numbering_KeepsAGivenNumberOverTheGenerator_AndUsesTheGeneratorOtherwise()
    {
        var generator = new NumberGenerator("GEN-1", "GEN-2");

        // A Numbered value wins over the generator and is trimmed; without one, sync Build takes
        // the generator's sync number.
        Assert.Equal("N-7", ValidOrder().GenerateNumberWith(generator).Numbered(" N-7 ").Build().Number);
        Assert.Equal("GEN-1", ValidOrder().GenerateNumberWith(generator).Build().Number);
        Assert.Throws<ArgumentNullException>(() => ValidOrder().Numbered("  "));
    }

    [Fact]
    public void Build_ThrowsWhenACheckFails()
    {
        // Failed validators give InvalidOperationException; no items gives
        // ArgumentOutOfRangeException, an empty business id InvalidDataException, and a party
        // without a name ArgumentNullException.
        Assert.Throws<InvalidOperationException>(() => ValidOrder().ValidateWith(new Validator(false, true)).Build());
        Assert.Throws<InvalidOperationException>(() => ValidOrder().ValidateChargesWith(new ChargesValidator()).Build());
        Assert.Throws<ArgumentOutOfRangeException>(() => new OrderBuilder()
            .OwnedBy(Guid.NewGuid()).Party(party => party.WithId("P-1").WithName("Acme")).Build());
        Assert.Throws<InvalidDataException>(() => ValidOrder().OwnedBy(Guid.Empty).Build());
        Assert.Throws<ArgumentNullException>(() => ValidOrder().Party(new Party { Id = "P-1" }).Build());
    }

    [Fact]
    public void Items_AreKeyedById_AndRepeatedBuildsDropTotalsOfRemovedItems()
    {
        // Built apart from the order so the test keeps its Id.
        var euro = new ItemBuilder().Named("Book").Currency("EUR").PricedAt(5m).Quantity(1).Build();
        var builder = ValidOrder().HasItem(euro);
        Assert.Equal(5m, builder.Build().TotalPerCurrency["EUR"]);

        // Same Id as euro, so HasItem replaces that item in its place: Atlas stays second, after
        // Pen.
        var replacement = new ItemBuilder().Id(euro.Id).Named("Atlas").Currency("EUR").PricedAt(9m).Quantity(1).Build();
        var order = builder.HasItem(replacement).Build();
        Assert.Equal(new[] { "Pen", "Atlas" }, order.Items.Select(i => i.Name));

        // WithoutItem matches by Id, so the old euro object removes Atlas, and the reused builder
        // must drop the earlier EUR total.
        order = builder.WithoutItem(euro).Build();
        Assert.Equal(new[] { "Pen" }, order.Items.Select(i => i.Name));
        Assert.False(order.TotalPerCurrency.ContainsKey("EUR"));
    }

    [Fact]
    public void ItemBuilder_ComputesTotals_AndRefusesInvalidValues()
    {
        // Repeated calls add up: TotalQuantity 5 is quantities 2+1 plus given 1+1; Subtotal 30 is
        // 10 times 3, given units excluded; Total 28 is 30 less 10 percent, less 2, plus 3 tax.
        var item = new ItemBuilder()
            .Named(" Pen ").Currency(" usd ").PricedAt(10m)
            .Quantity(2).Quantity(1).GivenQuantity(1).GivenQuantity(1)
            .Taxed(3m).WithAbsoluteDiscount(2m).WithPercentageDiscount(0.1m)
            .Build();

        Assert.Equal(("Pen", "USD"), (item.Name, item.Currency));
        Assert.Equal((30m, 28m, 5m), (item.Subtotal, item.Total, item.TotalQuantity));

        IItemBuilder Valid() => new ItemBuilder().Named("Pen").Currency("USD").PricedAt(1m).Quantity(1);
        Assert.Throws<ArgumentNullException>(() => Valid().Named(" ").Build());
        Assert.Throws<ArgumentOutOfRangeException>(() => Valid().Currency("US").Build());
        // Leaving out PricedAt, or Quantity on the next line, keeps that value at zero, which
        // Build refuses.
        Assert.Throws<ArgumentOutOfRangeException>(() => new ItemBuilder().Named("Pen").Currency("USD").Quantity(1).Build());
        Assert.Throws<ArgumentOutOfRangeException>(() => new ItemBuilder().Named("Pen").Currency("USD").PricedAt(1m).Build());
        // Negative tax is refused, while the zero tax of Valid passes.
        Assert.Throws<ArgumentOutOfRangeException>(() => Valid().Taxed(-1m).Build());
    }

    [Fact]
    public void PartyBuilder_RefusesABlankNameOrId()
    {
        // A blank name and an empty id both give ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => new PartyBuilder().WithId("P-1").WithName(" ").Build());
        Assert.Throws<ArgumentNullException>(() => new PartyBuilder().WithId("").WithName("Acme").Build());
    }

    /// <summary>
    /// Different sync and async numbers reveal which method the builder called.
    /// </summary>
    private sealed class NumberGenerator(string number, string asyncNumber) : IOrderNumberGenerator
    {
        public string Generate<TOrder>(TOrder order) where TOrder : IOrder => number;
        public Task<string> GenerateAsync<TOrder>(TOrder order) where TOrder : IOrder => Task.FromResult(asyncNumber);
    }

    private sealed class Validator(bool isValid, bool isValidAsync) : IOrderValidator
    {
        public bool IsValid(IOrder order) => isValid;
        public Task<bool> IsValidAsync(IOrder order) => Task.FromResult(isValidAsync);
    }

    private sealed class ChargesValidator : IOrderChargesValidator
    {
        public bool Validate(IOrder order) => false;
    }

    /// <summary>
    /// Both methods return the static Totals, so a test can compare the order's totals with it.
    /// </summary>
    private sealed class FixedCalculator : IOrderTotalCalculator
    {
        public static readonly Dictionary<string, decimal> Totals = new() { ["XTS"] = 1m };
        public IDictionary<string, decimal> Calculate(IOrder order) => Totals;
        public Task<IDictionary<string, decimal>> CalculateAsync(IOrder order) => Task.FromResult<IDictionary<string, decimal>>(Totals);
    }
}
