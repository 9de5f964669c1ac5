/*
 * Seventy-one permission names numbered by position, from ViewPurchaseOrder = 0 to
 * DeleteChartOfAccount = 70.
 */
namespace Core.Enums
{
    public enum ModulePermissionAdvance
    {
        /// <summary>
        /// The values are consecutive, not powers of two, so unlike ModulePermission they cannot be
        /// joined with | into a set of rights.
        /// </summary>
        ViewPurchaseOrder,
        ViewSelfPurchaseOrder,
        CreatePurchaseOrder,
        UpdatePurchaseOrder,
        DeletePurchaseOrder,
        ViewQuotation,
        ViewSelfQuotation,
        CreateQuotation,
        UpdateQuotation,
        DeleteQuotation,
        ViewBillingNote,
        ViewSelfBillingNote,
        CreateBillingNote,
        UpdateBillingNote,
        DeleteBillingNote,
        ViewInvoice,
        ViewSelfInvoice,
        CreateInvoice,
        UpdateInvoice,
        DeleteInvoice,
        ViewExpense,
        ViewSelfExpense,
        CreateExpense,
        UpdateExpense,

        /// <summary>
        /// Adding or moving any member shifts the value of every member below it; CreateCreditNote
        /// is 24 only because 24 names come before it.
        /// </summary>
        CreateCreditNote,

        ViewWithholdingTax,
        ViewSelfWithholdingTax,
        CreateWithholdingTax,
        UpdateWithholdingTax,
        DeleteWithholdingTax,
        ViewInventory,
        CreateInventory,
        UpdateInventory,
        DeleteInventory,

        ViewContact,
        CreateContact,
        UpdateContact,
        DeleteContact,

        ViewCreditDebitNote,
        ViewSelfCreditDebitNote,
        CreateCreditDebitNote,
        UpdateCreditDebitNote,
        DeleteCreditDebitNote,

        ViewPurchase,                 //43
        ViewSelfPurchase,
        CreatePurchase,
        UpdatePurchase,
        DeletePurchase,
        ViewReport,
        ViewCompanySetting,
        ViewDocumentSetting,
        ViewAccountingSetting,

        ViewUser,
        CreateUser,
        UpdateUser,
        DeleteUser,
        ViewDashBoard,

        ViewBanking,
        ReconcileBankAccount,
        CreateUpdateBankAccount,

        /// <summary>
        /// The ledger and chart-of-account group runs from 60 to 70.
        /// </summary>
        ViewGeneralLedger,
        ViewVoucher,
        CreateVoucher,
        UpdateVoucher,
        DeleteVoucher,
        VoidVoucher,
        ViewGeneralLedgerReport,
        ViewChartOfAccount,
        CreateChartOfAccount,
        UpdateChartOfAccount,
        DeleteChartOfAccount,

    }
}
