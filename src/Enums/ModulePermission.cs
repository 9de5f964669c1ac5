namespace Core.Enums
{
    /// <summary>
    /// Backed by long because values reach 2^41 = 2199023255552, past int's top of 2^31 - 1. Each
    /// value is a power of two, so a set of rights is their bitwise OR, e.g. ViewPurchaseOrder |
    /// CreatePurchaseOrder = 3. A single right is tested with &amp;.
    /// </summary>
    public enum ModulePermission : long
    {
        ViewPurchaseOrder = (long)1,
        CreatePurchaseOrder = (long)2,
        UpdatePurchaseOrder = (long)4,
        DeletePurchaseOrder = (long)8,
        ViewQuotation = (long)16,
        CreateQuotation = (long)32,
        UpdateQuotation = (long)64,
        DeleteQuotation = (long)128,
        ViewBillingNote = (long)256,
        CreateBillingNote = (long)512,
        UpdateBillingNote = (long)1024,
        DeleteBillingNote = (long)2048,
        ViewInvoice = (long)4096,
        CreateInvoice = (long)8192,
        UpdateInvoice = (long)16384,
        DeleteInvoice = (long)32768,
        ViewReceipt = (long)4096,
        ViewExpense = (long)65536,
        CreateExpense = (long)131072,
        UpdateExpense = (long)262144,
        DeleteExpense = (long)524288,
        ViewWithholdingTax = (long)1048576,
        CreateWithholdingTax = (long)2097152,
        UpdateWithholdingTax = (long)4194304,
        DeleteWithholdingTax = (long)8388608,
        ViewInventory = (long)16777216,
        CreateInventory = (long)33554432,
        UpdateInventory = (long)67108864,
        DeleteInventory = (long)134217728,
        ViewReport = (long)268435456,
        ViewCompanyInfo = (long)536870912,
        ViewDashBoard = (long)1073741824,
        /// <summary>
        /// From 2^31 on, a value no longer fits in int; casting it to int would lose it.
        /// </summary>
        ViewUser = (long)2147483648,
        CreateUser = (long)4294967296,
        UpdateUser = (long)8589934592,
        DeleteUser = (long)17179869184,
        ViewPurchase = (long)34359738368,
        CreatePurchase = (long)68719476736,
        UpdatePurchase = (long)137438953472,
        DeletePurchase = (long)274877906944,
        ViewBanking = (long)549755813888,
        Finance = (long)2199023255552,
        ReconcileBankAccount = (long)1099511627776,
        CreateUpdateBankAccount = (long)1099511627776,
        CreateReceipt = (long)8192,
        UpdateReceipt = (long)16384,
        DeleteReceipt = (long)32768,
        ViewCreditNote = (long)8192,
        CreateCreditNote = (long)16384,
        CreateDebitNote = (long)16384,
        ViewDebitNote = (long)8192,
    }
}
