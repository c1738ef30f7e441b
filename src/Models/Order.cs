/*
 * Order aggregate that holds items by Id and charges in per-currency lists. Public read-only views
 * are built from internal dictionaries that code in the assembly fills. Most views copy on each
 * read, so callers cannot change the order through them. TotalPerCurrency instead exposes the live
 * dictionary behind a read-only interface.
 */
using DraviTra.Abstractions.Models;

namespace DraviTra.Models;

public class Order : IOrder
{
    public Guid Id { get; internal set; }
    public Guid BusinessId { get; internal set; }
    public DateTimeOffset CreatedAt { get; internal set; }
    public DateTimeOffset Timestamp { get; internal set; }
    public long Serial { get; internal set; }
    public string Number { get; internal set; } = string.Empty;
	public IParty Party { get; internal set; } = new Party();
	internal readonly Dictionary<Guid, IItem> ItemsDict = new();

	public IReadOnlyDictionary<string, decimal> TotalPerCurrency => TotalPerCurrencyDict;
	internal readonly Dictionary<string, decimal> TotalPerCurrencyDict = new();
	
	/// <summary>
	/// Flattens additive charges first, then subtractive ones, dropping the currency grouping and
	/// the sign each list implies.
	/// </summary>
	public IReadOnlyList<ICharge> Charges => 
		AdditiveChargesPerCurrencyDict.Values.Concat(SubtractiveChargesPerCurrencyDict.Values)
			.SelectMany(x => x)
			.ToList();
	
	public IReadOnlyList<IItem> Items => ItemsDict.Values.ToList();
	
	public IReadOnlyDictionary<string, ICharge[]> AdditiveChargesPerCurrency =>
		AdditiveChargesPerCurrencyDict
			.ToDictionary(x => x.Key, x => x.Value.ToArray());
	internal readonly Dictionary<string, List<ICharge>> AdditiveChargesPerCurrencyDict = new();

	public IReadOnlyDictionary<string, ICharge[]> SubtractiveChargesPerCurrency =>
		SubtractiveChargesPerCurrencyDict
			.ToDictionary(x => x.Key, x => x.Value.ToArray());
	internal readonly Dictionary<string, List<ICharge>> SubtractiveChargesPerCurrencyDict = new();

	public IReadOnlyDictionary<string, decimal> SubtotalPerCurrency
	{
		// Recomputed on each read from item Subtotal only, so item tax and item discounts are not
		// included. An order without items yields an empty dictionary.
		get
		{
			var subtotalPerCurrency = new Dictionary<string, decimal>();
			foreach (var item in Items)
			{
				if (!subtotalPerCurrency.ContainsKey(item.Currency))
					subtotalPerCurrency[item.Currency] = decimal.Zero;
                
				subtotalPerCurrency[item.Currency] += item.Subtotal;
			}

			return subtotalPerCurrency;
		}
	}
}
