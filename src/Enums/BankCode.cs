/*
 * Numeric codes per bank, set explicitly and not in order. BankShortName copies each value, so the
 * two enums convert by cast.
 */
namespace Core.Enums
{
    public enum BankCode
    {
        BangkokBank = 2,
        KasikornBank = 4,
        KrungthaiBank = 6,
        TMB = 11,
        SiamCommercialBank = 14,
        StandardCharteredBankThai = 20,
        CIMBThaiBank = 22,
        UnitedOverseasBankThai = 24,
        BankofAyudhya = 25,
        GovernmentSavingsBank = 30,
        ThanachartBank = 65,
        LandandHousesBank = 73,
        KiatnakinBank = 73,
        Citibank = 17,
        TiscoBank = 67
    }
}
