/*
 * Fourteen collection names numbered by position from ProductInventory... ProductItemCollection =
 * 0 to ProductInventoryCollection = 13, so inserting a member renumbers every one after it.
 */
namespace Dallanix
{
    public enum MongoDBCollection
    {
        ProductItemCollection,
        ProductCollection,
        DocumentCollection,
        TaxDocumentCollection,
        InformalDocumentCollection,
        ExpenseItemCollection,
        StatementCollection,
        UserLog,
        CompanyRdCollection,
        BookOfAccount,
        SettingsCollection,
        GmailAPICollection,
        CompanyLog,
        ProductInventoryCollection
    }
}
