/*
 * Builds two orders, one by fluent builder calls with explicit charges and one from a
 * CreateOrderRequest through BuildAsync, then prints each order's number, party name, item lines
 * and per-currency totals.
 */
using DraviTra.Abstractions.Models;
using DraviTra.Builders;
using DraviTra.Dtos.Requests;
using DraviTra.Models;

// An order built by hand: items in two currencies, a party, one additive and one subtractive charge.
var byHand = new OrderBuilder()
    .OwnedBy(Guid.NewGuid())
    .Party(party => party.WithId("C-100").WithName("Acme Ltd"))
    .HasItem(item => item.Named("Notebook").Currency("EUR").PricedAt(4.50m).Quantity(10))
    .HasItem(item => item.Named("Pen").Currency("USD").PricedAt(1.20m).Quantity(25).Taxed(3m))
    .WithAdditiveCharge(new ShippingCharge("EUR", 7.90m, "Parcel"))
    .WithSubtractiveCharge(new AbsoluteDiscountCharge("USD", 5m, "Loyalty"))
    .Build();
Print(byHand);

// An order from a request, built asynchronously; its number is generated.
var request = new CreateOrderRequest
{
    BusinessId = Guid.NewGuid(),
    Party = new CreateOrderPartyRequest { Id = "C-200", Name = "Globex" },
    Items =
    [
        new CreateOrderItemRequest { Name = "Stapler", Currency = "GBP", Price = 12m, Quantity = 2 },
        new CreateOrderItemRequest { Name = "Staples", Currency = "GBP", Price = 3m, Quantity = 4, GivenQuantity = 1 },
    ],
};
// The request sets no Number, so the order gets a generated one; Staples adds GivenQuantity 1, so
// its printed TotalQuantity exceeds its Quantity.
Print(await new OrderBuilder(request).BuildAsync());

static void Print(IOrder order)
{
    Console.WriteLine($"Order {order.Number} for {order.Party.Name}");
    foreach (var item in order.Items)
        Console.WriteLine($"  {item.Name}: {item.TotalQuantity} x {item.Price} {item.Currency} = {item.Total}");
    // The first order spans EUR and USD, so it prints one total line per currency.
    foreach (var (currency, total) in order.TotalPerCurrency)
        Console.WriteLine($"  Total {currency}: {total}");
}
