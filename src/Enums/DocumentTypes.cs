namespace Core.Enums
{
    /// <summary>
    /// Numbers are explicit and mostly odd, with PurchaseTax 24 and PayrollDetail 202 as even ones.
    /// A cast to int yields them, so keep them fixed.
    /// </summary>
    public enum DocumentTypes
    {
        PurchaseOrder = 1, //ใบสั่งซื้อ
        Quotation = 3,     //ใบเสนอราคา
        BillingNote = 5,   //ใบวางบิล
        TaxInvoice = 7,    //ใบกำกับภาษี
        Receipt = 9,       //ใบเสร็จรับเงิน
        Expense = 13,      //ค่าใช้จ่าย
        Vendor = 15,       //เจ้าหนี้
        WithHoldingTax = 17, //หักภาษี ณ ที่จ่าย
        BillingNotePartials = 19, //ใบวางบิล (แจงรายวัน)
        TaxInvoicePartails = 21, //ใบกำกับภาษี (แจงรายวัน)
        Purchase = 23,     //ใบซื้อสินค้า
        PurchaseTax = 24, //ใบกำกับภาษีของใบซื้อสินค้า
        ReceivableInvoice = 25, //ใบแจ้งหนี้
        AdjustInventory = 29, //ปรับปรุงยอดสต๊อก
        CreditNote = 31,    //ลดหนี้
        DebitNote = 33,     //เพิ่มหนี้
        CashInvoice = 35,  //ใบเสร็จรับเงิน/ใบกำกับภาษี
        JournalEntry = 51,  //รายการทางบัญชี
        PurchaseVoucher = 53,  //บันทึกรายการซื้อเชื่อ
        SalesVoucher = 55,  //บันทึกรายการขายเชื่อ
        PaymentVoucher = 57,  //รับชำระเงิน
        ReceivedVoucher = 59,  //จ่ายชำระ
        ConversionBalance = 61,  //ยอดยกมา
        Transaction = 63,  //รายการ ทั้งหมด

        /// <summary>
        /// Each draft type is its posted voucher plus 100: DraftJournalEntry 151 = JournalEntry 51
        /// + 100, through DraftReceivedVoucher 159 = 59 + 100.
        /// </summary>
        DraftJournalEntry = 151,  //รายการทางบัญชี
        DraftPurchaseVoucher = 153,  //บันทึกรายการซื้อเชื่อ
        DraftSalesVoucher = 155,  //บันทึกรายการขายเชื่อ
        DraftPaymentVoucher = 157,  //รับชำระเงิน
        DraftReceivedVoucher = 159,  //จ่ายชำระ

        //HR
        Payroll = 201,     //แบบบันทึกจ่ายเงินเดือน
        PayrollDetail = 202, //แบบบันทึกจ่ายเงินเดือน สำหรับ Template
        Employee = 203     //Employee EM-xxxx
    }
}
