/*
 * Fluent builder that fills a single Item through chained setters, each returning the builder,
 * then checks it in Build. Strings are trimmed as they arrive, and currency is also uppercased.
 * Quantities add up across calls instead of being replaced. Build checks name, numbers and
 * currency in that order and throws at the first rule that fails. If no Id was set, Build assigns
 * a new Guid.
 */
using DraviTra.Abstractions.Builders;
using DraviTra.Abstractions.Models;
using DraviTra.Extensions;
using DraviTra.Models;

namespace DraviTra.Builders;

public class ItemBuilder : IItemBuilder
{
	/// <summary>
	/// One Item per builder: Build returns this same instance, so setters called after Build change
	/// the object already returned.
	/// </summary>
	private readonly Item _item = new Item();

	public IItem Build()
	{
		Validate();
		EnsureValidId();
		return _item;
	}

	private void EnsureValidId()
	{
		if (_item.Id == default || _item.Id == Guid.Empty)
			_item.Id = Guid.NewGuid();
	}

	public IItemBuilder WithAbsoluteDiscount(decimal absoluteDiscount)
	{
		_item.AbsoluteDiscount = absoluteDiscount;
		return this;
	}

	public IItemBuilder Currency(string currency)
	{
		// A null currency becomes an empty string, which Build later rejects.
		_item.Currency = currency?.Trim().ToUpper() ?? "";
		return this;
	}

	public IItemBuilder GivenQuantity(decimal givenQuantity)
	{
		// Adds rather than replaces, like Quantity below: null counts as 0, so calls with 2 then 3
		// give 5.
		_item.GivenQuantity = (_item.GivenQuantity ?? 0) + givenQuantity;
		return this;
	}

	public IItemBuilder Id(Guid id)
	{
		_item.Id = id;
		return this;
	}

	public IItemBuilder Named(string name)
	{
		_item.Name = name?.Trim() ?? "";
		return this;
	}

	public IItemBuilder ExternalId(string? externalId)
	{
		_item.ExternalId = externalId?.Trim();
		return this;
	}

	public IItemBuilder WithPercentageDiscount(decimal percentageDiscount)
	{
		_item.PercentageDiscount = percentageDiscount;
		return this;
	}

	public IItemBuilder PricedAt(decimal price)
	{
		_item.Price = price;
		return this;
	}

	public IItemBuilder Quantity(decimal quantity)
	{
		_item.Quantity += quantity;
		return this;
	}

	public IItemBuilder Taxed(decimal tax)
	{
		_item.Tax = tax;
		return this;
	}

	private void Validate()
	{
		_item.Name.EnsureNotNullOrWhiteSpace();
		ValidateNumbers();
		ValidateCurrency();
	}

	private void ValidateCurrency()
	{
		_item.Currency.EnsureNotNullOrWhiteSpace();
		_item.Currency.EnsureActualLength(3);
	}

	private void ValidateNumbers()
	{
		_item.Quantity.EnsurePositive();
		_item.Price.EnsurePositive();
		_item.Tax.EnsureZeroOrPositive();
		_item.PercentageDiscount?.EnsureZeroOrPositive();
		_item.AbsoluteDiscount?.EnsureZeroOrPositive();
		_item.GivenQuantity?.EnsureZeroOrPositive();
	}
}
