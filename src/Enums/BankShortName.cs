/*
 * Short bank names whose values are copied from BankCode, so a cast carries a code across:
 * (BankShortName)BankCode.KasikornBank is KBANK, both 4. Renumbering a BankCode member renumbers
 * its short name too.
 */
namespace Core.Enums
{
    public enum BankShortName
    {
        BBL = BankCode.BangkokBank,
        KBANK = BankCode.KasikornBank,
        KTB = BankCode.KrungthaiBank,
        TMB = BankCode.TMB,
        SCB = BankCode.SiamCommercialBank,
        SCBT = BankCode.StandardCharteredBankThai,
        CIMB = BankCode.CIMBThaiBank,
        UOB = BankCode.UnitedOverseasBankThai,
        BAY = BankCode.BankofAyudhya,
        GSB = BankCode.GovernmentSavingsBank,
        TBANK = BankCode.ThanachartBank,
        LHBANK = BankCode.LandandHousesBank,
        KNK = BankCode.KiatnakinBank,
        CITI = BankCode.Citibank,
        TISCO = BankCode.TiscoBank,
    }
}
