// Does the host's part: loads the module, resolves its three calls, prints the request that each
// call's attributes describe and hands each an answer with the status given on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay;
using CYLATRO.Wawi.Contracts.Windows;
using CYLATRO.Wawi.EazyAuction.Synchronization.Ebay;
using Microsoft.Extensions.DependencyInjection;

namespace Example
{
    public class Program
    {
        // Arguments: <kItem> <status> [picture files...]
        public static void Main(string[] args)
        {
            // Throws unless at least two arguments are given and both parse as integers.
            var key = new EbayItemKey(int.Parse(args[0]));
            // Any integer is cast without a check, for example 201 becomes Created.
            var status = (HttpStatusCode)int.Parse(args[1]);
            var registrar = new TypeRegistrar();
            // The host supplies this service itself. The module adds its calls to the same
            // collection, so the provider built below resolves both.
            registrar.Services.AddTransient<IMessageWindowService, MessageWindowService>();
            new EazyAuctionSynchronizationEbayModule(registrar).Initialize();
            Console.WriteLine("module {0}: {1}", EazyAuctionSynchronizationEbayModule.Name, EazyAuctionSynchronizationEbayModule.FileName);
            // Built after Initialize so that the module's registrations are included.
            IServiceProvider provider = registrar.Services.BuildServiceProvider();

            // Registrations are transient, so each resolution creates a new call.
            var synchronize = provider.GetRequiredService<ISynchronize>();
            synchronize.LoadStoreCategories = 1;
            synchronize.LoadDiscountProfiles = 1;
            PrintRequest(synchronize);
            // The same status goes to all three calls, but each judges it differently. Synchronize
            // succeeds only on 200, UploadPictures only on 201, and DeleteItemPlanning ignores the
            // status.
            Console.WriteLine("  OnResult: {0}", synchronize.OnResult(new ResultModel<SynchronizeModel> { Status = status, Data = new SynchronizeModel() }));

            var uploadPictures = provider.GetRequiredService<IUploadPictures>();
            uploadPictures.SetEbayItem(key);
            // Files after the second argument are added in order, and their keys count up from 1.
            foreach (string file in args.Skip(2))
            {
                uploadPictures.AddImage(File.ReadAllBytes(file));
            }
            PrintRequest(uploadPictures);
            // OnResult clears the images on success and on failure, so this normally prints 0.
            Console.WriteLine("  OnResult: {0}, pictures left: {1}", uploadPictures.OnResult(new ResultModel<UploadPicturesModel> { Status = status }), uploadPictures.CountImages());

            var deleteItemPlanning = provider.GetRequiredService<IEbayCallDeleteItemPlanning>();
            deleteItemPlanning.SetEbayItem(key);
            PrintRequest(deleteItemPlanning);
            Console.WriteLine("  OnResult: {0}", deleteItemPlanning.OnResult(new ResultModel<object> { Status = status }));
        }

        // Reads the call's attributes as the host's call generator does.
        private static void PrintRequest(object call)
        {
            // Returns null for a type without the attribute, so the next line would throw.
            var attribute = call.GetType().GetCustomAttribute<CallAttribute>();
            // CallName is used when set. Otherwise the path is Name/MethodTypeName, for example
            // "item/planning" for the delete call.
            Console.WriteLine("{0} {1} {2}", attribute.RequestMethod, attribute.PlattformType, attribute.CallName ?? attribute.Name + "/" + attribute.MethodTypeName);
            PropertyInfo[] properties = call.GetType().GetProperties();
            // Identifier properties are printed in reflection order, without sorting.
            foreach (PropertyInfo property in properties.Where(p => p.IsDefined(typeof(CallIdentifierAttribute))))
            {
                Console.WriteLine("  identifier: {0}", property.GetValue(call));
            }
            // Parameters are sorted by Order, matching the sequence of the request.
            foreach (PropertyInfo property in properties.Where(p => p.IsDefined(typeof(CallParameterAttribute))).OrderBy(p => p.GetCustomAttribute<CallParameterAttribute>().Order))
            {
                object value = property.GetValue(call);
                var files = value as IDictionary<int, byte[]>;
                if (files != null)
                {
                    // Picture dictionaries are summarized by key and size, for example "1: 3
                    // bytes, 2: 4 bytes", instead of printing the type name.
                    value = string.Join(", ", files.OrderBy(f => f.Key).Select(f => f.Key + ": " + f.Value.Length + " bytes"));
                }
                Console.WriteLine("  {0} = {1}", property.GetCustomAttribute<CallParameterAttribute>().Name, value);
            }
        }
    }
}
