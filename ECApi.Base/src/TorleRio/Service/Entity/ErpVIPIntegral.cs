/*
 * Property bag for one points record of a VIP number. It holds the points value, method, bill type
 * and bill id, a remark, and create and update audit columns.
 */
using ComradeSoft.SqlClient;
using System;

namespace TorleRio.Service.Entity
{
	/// <summary>
	/// The PK attribute from ComradeSoft.SqlClient names ID as this entity's key column.
	/// </summary>
	[PK("ID", true)]
	public class ErpVIPIntegral
	{

		public Int64 ID
		{
			get;
			set;
		}

		public String VIPNo
		{
			get;
			set;
		}

		public DateTime IntegralDate
		{
			get;
			set;
		}

		public Int32 Integral
		{
			get;
			set;
		}

		public String IntegralMethod
		{
			get;
			set;
		}

		public String BillType
		{
			get;
			set;
		}

		public String BillID
		{
			get;
			set;
		}

		public String Remark
		{
			get;
			set;
		}

		public DateTime CreateTime
		{
			get;
			set;
		}

		public Int64 CreateUserId
		{
			get;
			set;
		}

		public String CreateUserName
		{
			get;
			set;
		}

		public DateTime UpdateTime
		{
			get;
			set;
		}

		public Int64 UpdateUserId
		{
			get;
			set;
		}

		public String UpdateUserName
		{
			get;
			set;
		}
	}
}
