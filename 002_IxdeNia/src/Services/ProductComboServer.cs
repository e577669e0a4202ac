/*
 * Fetches the list of product combos when an instance is created. GetInstance builds a new object,
 * and its constructor calls InitServer. That method adds the product id from
 * AidedBase.ProductMinPid and a second parameter fixed at 1, builds the URL, and calls
 * HttpHelperBase.GetProduct, retrying once if the first reply is empty. A non-empty reply is
 * deserialized with Json.NET into _getCombos; otherwise the list stays empty. Errors are logged
 * and not rethrown.
 */
namespace IxdeNia.Services
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using IxdeNia.Helpers.Context;
    using IxdeNia.Models;

    public class ProductComboServer
    {
        private readonly string address = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7954);

        private Dictionary<string, string> _paramenter;

        /// <summary>
        /// Starts empty and is replaced only when a non-empty reply is deserialized.
        /// </summary>
        private List<Combo> getCombos;
        
        public List<Combo> _getCombos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return getCombos;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                getCombos = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ProductComboServer()
        {
            _paramenter = new Dictionary<string, string>();
            getCombos = new List<Combo>();
            // Runs the request during construction, so each GetInstance call means a network round
            // trip.
            InitServer();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ProductComboServer GetInstance()
        {
            return new ProductComboServer();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitServer()
        {
            // Reset so that failed requests leave an empty list rather than null.
            _getCombos = new List<Combo>();

            try
            {
                
                var Log = IxdeNia.Helpers.Context.AidedBase.LogProt;

                if (Log != null)
                {
                    Log.Info(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7984));
                }

                int pid = IxdeNia.Helpers.Context.AidedBase.ProductMinPid;

                // A pid of 0 is only logged, and the request is still sent with 0 as the id.
                if(pid == 0)
                {
                    var LOg = IxdeNia.Helpers.Context.AidedBase.LogProt;
                    
                    if (LOg != null)
                    {
                        LOg.Info(string.Format(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8034), pid));
                    }
                }

                HttpHelperBase http = new HttpHelperBase();

                _paramenter.Add(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8074), pid.ToString());

                // For example, with pid 5 the two entries are "5" and "1" under their respective
                // keys.
                _paramenter.Add(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8084), 1.ToString());
                
                string url = IxdeNia.Helpers.Context.AidedBase.GetHttpUrlStitch(address);

                string param = IxdeNia.Helpers.Context.AidedBase.GetHttpPatamenter(_paramenter);

                string result = http.GetProduct(url, param);

                // At most one retry, and only when the first reply is null or empty, not when its
                // content is wrong.
                if (string.IsNullOrEmpty(result))
                {
                    result = http.GetProduct(url, param);
                }

                if (!string.IsNullOrEmpty(result))
                {
                    // Json.NET replaces the whole list, so earlier entries are not merged.
                    _getCombos = JsonConvert.DeserializeObject<List<Combo>>(result);
                }

                // Only a count above one is logged; zero or one combo passes silently.
                if (_getCombos.Count > 1)
                {
                    var LOg = IxdeNia.Helpers.Context.AidedBase.LogProt;

                    if (LOg != null)
                    {
                        LOg.Info(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8104));
                    }
                }
            }
            catch (Exception ex)
            {
                var LOg = IxdeNia.Helpers.Context.AidedBase.LogProt;

                if (LOg != null)
                {
                    LOg.Error(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8196), ex);
                }
            }
        }
    }
}
