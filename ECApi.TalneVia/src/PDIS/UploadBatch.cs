/*
 * Data contracts for uploading a batch of sales orders. An UploadBatchRequest holds HEADER rows,
 * and each header holds its own DETAILS line items and PAYMENTS. The reply is a flat
 * UploadBatchResponse with string TIMESTAMP, RETURN_CODE and RETURN_MSG fields, and unlike the
 * other responses here it does not inherit TalneViaResponse.
 */
using System;
using System.Collections.Generic;

namespace ECApi.TalneVia.Entities.PDIS
{
    public class UploadBatchDetailItem
    {
        public Int32 ITEM_SEQUENCE { get; set; }
        /// <summary>
        /// Nullable, unlike ITEM_SEQUENCE, so a detail line can leave it empty.
        /// </summary>
        public Int32? SUBITEM_SEQUENCE { get; set; }
        public String DISC_CODE { get; set; }
        public Decimal DISC_RATIO { get; set; }
        public Decimal DISC_AMT { get; set; }
        public Decimal TAX_AMT { get; set; }
        public String ITEM_NO { get; set; }
        public String CATEGORY { get; set; }
        public String ITEM_DESCRIPTION { get; set; }
        public Decimal LIST_PRICE { get; set; }
        public Decimal PRICE { get; set; }
        public Decimal QTY { get; set; }
        public Decimal ITEMTOT { get; set; }
        public String SETMENU { get; set; }
    }

    public class UploadBatchPaymentItem
    {
        public Int32 PAYMENT_SEQUENCE { get; set; }
        public String PAY_TYPE { get; set; }
        public String PAID_CURRENCY { get; set; }
        public Decimal LOCAL_AMOUNT { get; set; }
    }

    public class UploadBatchHeaderItem
    {
        public String BRANCH_ID { get; set; }
        /// <summary>
        /// BUSINESS_DATE is a string, as is REQUEST_DATETIME on the request, so the date format is
        /// whatever the sender writes.
        /// </summary>
        public String BUSINESS_DATE { get; set; }
        public String ORDER_NO { get; set; }
        public Int32 ORDER_SEQUENCE { get; set; }
        public String CURRENCY_CODE { get; set; }
        public Decimal BEVAMT { get; set; }
        public Decimal FOODAMT { get; set; }
        public Decimal SERVAMT { get; set; }
        public String WORKSTATION_NAME { get; set; }
        public Decimal ORDER_DISC_AMT { get; set; }
        public String ORDER_DISC_CODE { get; set; }

        public List<UploadBatchDetailItem> DETAILS { get; set; }
        public List<UploadBatchPaymentItem> PAYMENTS { get; set; }
    }

    public class UploadBatchRequest
    {
        public String SOURCE { get; set; }
        public String REQUEST_DATETIME { get; set; }
        public String BATCH_ID { get; set; }
        /// <summary>
        /// HEADER_COUNT and TOTAL_SALES_AMOUNT are plain settable values, not derived from HEADER
        /// in this class, so whoever builds the request fills them in alongside the list.
        /// </summary>
        public Int32 HEADER_COUNT { get; set; }
        public Decimal TOTAL_SALES_AMOUNT { get; set; }

        public List<UploadBatchHeaderItem> HEADER { get; set; }
    }

    public class UploadBatchResponse
    {
        public String TIMESTAMP { get; set; }

        public String RETURN_CODE { get; set; }

        public String RETURN_MSG { get; set; }
    }
}
