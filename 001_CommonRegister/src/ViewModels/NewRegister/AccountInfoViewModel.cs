/*
 * Fetches an account's product permissions and its orders over HTTP as background operations and
 * stores the results in the shared view data. Each method returns early while its busy flag on
 * ViewData is set, sets that flag inside the background delegate and clears it when the request
 * ends. When a request yields no data within 2000 ms, the worker sleeps out the rest of that time
 * before clearing the flag.
 */
using CommonRegister.Models;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using CommonRegister.Enums;
using CommonRegister.Models.HttpJsons;
using CommonRegister.HelpersInternal;

namespace CommonRegister.ViewModels.NewRegister
{
	internal class AccountInfoViewModel : RegisterViewModelBase<AccountInfoViewData>
	{

		public void GetAccountPermissions(string token)
		{
			// Returns at once while an earlier permission request still has the flag set.
			if (ViewData.IsGettingPermission)
			{
				return;
			}

			MultiThreadRun(EnumCommonRegisterOperateType.GetPermissions, () =>
			{
				ViewData.IsGettingPermission = true;

				Stopwatch sw = new Stopwatch();
				sw.Start();

				var result = HttpClientHelper.GetInfo<AccountPermissionsResponseData>(token, AccountApi.ProductsPermissionsApi, null, responsejson =>
				{
					if (responsejson != null)
					{
						ViewData.PermissionsData = responsejson.products;
					}
					else
					{
						ViewData.PermissionsData = null;
					}
				});

				sw.Stop();
				// For example, a failed request returning after 300 ms sleeps 1700 ms, so the flag
				// stays set for about two seconds; successful responses are not delayed.
				if (ViewData.PermissionsData == null && sw.ElapsedMilliseconds < 2000)
				{
					System.Threading.Thread.Sleep((int)(2000 - sw.ElapsedMilliseconds));
				}
				ViewData.IsGettingPermission = false;
				return (result);
			}, null);
		}

		public void GetAccountOrders(string token)
		{
			if (ViewData.IsGettingOrders)
			{
				return;
			}

			MultiThreadRun(EnumCommonRegisterOperateType.GetOrders, () =>
			{
				ViewData.IsGettingOrders = true;
				Stopwatch sw = new Stopwatch();
				sw.Start();

				var result = HttpClientHelper.GetInfo<AccountOrdersResponseData>(token, AccountApi.OrdersApi, null, responsejson =>
				{
					if (responsejson != null)
					{
						// Orders are stored newest first, sorted by create_time descending.
						ViewData.OrdersData = responsejson.orders.OrderByDescending(x => x.create_time).ToArray();
					}
					else
					{
						ViewData.OrdersData = null;
					}
				});

				sw.Stop();
				if (ViewData.OrdersData == null && sw.ElapsedMilliseconds < 2000)
				{
					Thread.Sleep((int)(2000 - sw.ElapsedMilliseconds));
				}
				ViewData.IsGettingOrders = false;
				return (result);
			}, null);
		}
	}
}
