namespace Core.Enums
{
    /// <summary>
    /// Backed by long because values reach 2^41 = 2199023255552, past int's top of 2^31 - 1. Each
    /// value is a power of two, so a set of rights is their bitwise OR, e.g. ViewPurchaseOrder |
    /// CreatePurchaseOrder = 3. A single right is tested with &amp;.
    /// </summary>
    public enum ModulePermission : long
    {
        ViewPurchaseOrder = 1,
        CreatePurchaseOrder = 2,
        UpdatePurchaseOrder = 4,
        DeletePurchaseOrder = 8,
        ViewQuotation = 16,
        CreateQuotation = 32,
        UpdateQuotation = 64,
        DeleteQuotation = 128,
        ViewBillingNote = 256,
        CreateBillingNote = 512,
        UpdateBillingNote = 1024,
        DeleteBillingNote = 2048,
        ViewInvoice = 4096,
        CreateInvoice = 8192,
        UpdateInvoice = 16384,
        DeleteInvoice = 32768,
        ViewReceipt = 4096,
        ViewExpense = 65536,
        CreateExpense = 131072,
        UpdateExpense = 262144,
        DeleteExpense = 524288,
        ViewWithholdingTax = 1048576,
        CreateWithholdingTax = 2097152,
        UpdateWithholdingTax = 4194304,
        DeleteWithholdingTax = 8388608,
        ViewInventory = 16777216,
        CreateInventory = 33554432,
        UpdateInventory = 67108864,
        DeleteInventory = 134217728,
        ViewReport = 268435456,
        ViewCompanyInfo = 536870912,
        ViewDashBoard = 1073741824,
        /// <summary>
        /// From 2^31 on, a value no longer fits in int; casting it to int would lose it.
        /// </summary>
        ViewUser = 2147483648,
        CreateUser = 4294967296,
        UpdateUser = 8589934592,
        DeleteUser = 17179869184,
        ViewPurchase = 34359738368,
        CreatePurchase = 68719476736,
        UpdatePurchase = 137438953472,
        DeletePurchase = 274877906944,
        ViewBanking = 549755813888,
        Finance = 2199023255552,
        ReconcileBankAccount = 1099511627776,
        CreateUpdateBankAccount = 1099511627776,
        CreateReceipt = 8192,
        UpdateReceipt = 16384,
        DeleteReceipt = 32768,
        ViewCreditNote = 8192,
        CreateCreditNote = 16384,
        CreateDebitNote = 16384,
        ViewDebitNote = 8192,
    }
}
