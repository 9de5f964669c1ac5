/*
 * VAT helpers that take the rate as a percent: ExcludeVAT and GetVAT treat the value as
 * VAT-inclusive (107 at rate 7 gives 100 and 7), while CalculateVAT treats it as exclusive (100 at
 * rate 7 gives 7).
 */
namespace Core.Extensions
{
    public static class FinancialExtensions
    {
        public static decimal ExcludeVAT(this decimal Value, decimal VatRate)
        {
            return (Value * 100) / (100 + VatRate);
        }

        public static decimal GetVAT(this decimal Value, decimal VatRate)
        {
            return ((Value * 100) / (100 + VatRate)) * (VatRate / 100);
        }

        public static decimal CalculateVAT(this decimal Value, decimal VatRate)
        {
            return Value * (VatRate / 100);
        }
    }
}
