/*
 * Warehouse row from the remote API; WarehouseInfo groups and inserts rows by cWhcode and cWhname.
 */
namespace ECApi.YonYou.Entities.Response
{
    public class GetWarehouseResponse : YouYouResultBase<GetWarehouseResponse>
    {
        public string id { get; set; }
        public string cWhcode { get; set; }
        public string cWhname { get; set; }
        public string endtime { get; set; }
    }
}
