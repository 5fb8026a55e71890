/*
 * One product's totals: stock on hand, and quantities expected in, out and in transit.
 */
namespace Shared.Data.Models;

public class StockBalance
{
    public double OnHand { get; set; }
    public double Incoming { get; set; }
    public double Outgoing { get; set; }
    public double InTransit { get; set; }
}
