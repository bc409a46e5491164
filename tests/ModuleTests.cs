/*
 * Each test builds its own container the way the host does: it registers the host's message window
 * service, lets the module register its calls, and resolves one call interface. The tests check
 * three things. First, the module maps the three interfaces to its own classes. Second, each
 * class's attributes describe the expected request. Third, OnResult decides success differently
 * per call: Synchronize by status 200, UploadPictures by status 201, and DeleteItemPlanning by the
 * error list alone. The image tests also cover how picture keys are numbered and capped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay;
using CYLATRO.Wawi.Contracts.Windows;
using CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.Item.Planning;
using CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.Pictures;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.Tests
{
    public class ModuleTests
    {
        // Resolves a call as the host does: its own service registered, the module initialized.
        private static T Resolve<T>()
        {
            // A new registrar for each call, so every test gets its own provider and a fresh call
            // instance, with no images or item key left over from another test.
            var registrar = new TypeRegistrar();
            registrar.Services.AddTransient<IMessageWindowService, MessageWindowService>();
            // Initialize must run before the provider is built; registrations added afterwards
            // would not be in it.
            new EazyAuctionSynchronizationEbayModule(registrar).Initialize();
            return registrar.Services.BuildServiceProvider().GetRequiredService<T>();
        }

        // The request as the host's call generator reads it from the call's attributes.
        private static string Request(object call)
        {
            var attribute = call.GetType().GetCustomAttribute<CallAttribute>();
            // Properties without a CallParameterAttribute give null and are dropped. The rest are
            // sorted by Order, so the string follows the order in which the host sends parameters,
            // not the order of declaration.
            var parameters = call.GetType().GetProperties().Select(p => p.GetCustomAttribute<CallParameterAttribute>()).Where(a => a != null).OrderBy(a => a.Order);
            // Only parameters are listed, not identifiers. For UploadPictures this gives "Put Shop
            // pictures image:File", with CallName used as the path because it is set.
            return attribute.RequestMethod + " " + attribute.PlattformType + " " + (attribute.CallName ?? attribute.Name + "/" + attribute.MethodTypeName) + string.Concat(parameters.Select(a => " " + a.Name + ":" + a.Type));
        }

        [Fact]
        public void InitializeRegistersTheThreeCalls()
        {
            Assert.IsType<Synchronize>(Resolve<ISynchronize>());
            Assert.IsType<UploadPictures>(Resolve<IUploadPictures>());
            Assert.IsType<DeleteItemPlanning>(Resolve<IEbayCallDeleteItemPlanning>());
            Assert.Equal("EazyAuctionSynchronizationEbayModule", EazyAuctionSynchronizationEbayModule.Name);
            Assert.EndsWith("CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.dll", EazyAuctionSynchronizationEbayModule.FileName);
        }

        [Fact]
        public void SynchronizePostsBothParametersAndSucceedsOn200()
        {
            ISynchronize call = Resolve<ISynchronize>();
            Assert.Equal("Post Sync synchronize loadStoreCategories:Value loadDiscountProfiles:Value", Request(call));
            var data = new SynchronizeModel();
            Assert.True(call.OnResult(new ResultModel<SynchronizeModel> { Status = HttpStatusCode.OK, Data = data }));
            Assert.Same(data, call.ResultSynchronizeModel);
        }

        [Fact]
        public void SynchronizeKeepsDataOnFailureAndRefusesOutsideAssignment()
        {
            ISynchronize call = Resolve<ISynchronize>();
            var data = new SynchronizeModel();
            // Created is not success for Synchronize, yet the data is still stored in
            // ResultSynchronizeModel.
            Assert.False(call.OnResult(new ResultModel<SynchronizeModel> { Status = HttpStatusCode.Created, Data = data }));
            Assert.Same(data, call.ResultSynchronizeModel);
            // The property is only set through OnResult; setting it through the interface throws.
            Assert.ThrowsAny<Exception>(() => call.ResultSynchronizeModel = new SynchronizeModel());
        }

        [Fact]
        public void UploadPicturesPutsNumberedFilesForTheItemAndSucceedsOn201()
        {
            IUploadPictures call = Resolve<IUploadPictures>();
            call.SetEbayItem(new EbayItemKey(4711));
            call.AddImage(new byte[3]);
            call.AddImage(new byte[4]);
            var upload = (UploadPictures)call;
            Assert.Equal("Put Shop pictures image:File", Request(call));
            // The item key is exposed as the decimal text of kItem.
            Assert.Equal("4711", upload.EbayItemKey);
            // AddImage numbers images from 1 in the order they are added.
            Assert.Equal("1:3 2:4", string.Join(" ", upload.Images.OrderBy(i => i.Key).Select(i => i.Key + ":" + i.Value.Length)));
            // Success on 201 also empties the image list.
            Assert.True(call.OnResult(new ResultModel<UploadPicturesModel> { Status = HttpStatusCode.Created }));
            Assert.Equal(0, call.CountImages());
        }

        [Fact]
        public void UploadPicturesKeysLimitAndFailureOn200()
        {
            IUploadPictures call = Resolve<IUploadPictures>();
            call.SetImage(5, new byte[1]);
            call.AddImage(new byte[1]);
            // AddImage continues after key 5, not at key 2, although only one image was stored.
            Assert.True(((UploadPictures)call).Images.ContainsKey(6));
            // Keys start at 1, so index 0 is rejected.
            Assert.ThrowsAny<Exception>(() => call.SetImage(0, new byte[1]));
            while (call.CountImages() < 50)
            {
                call.AddImage(new byte[1]);
            }
            // The limit is 50. A 51st image is refused, and the message shows the count it would
            // reach, then the limit.
            Assert.Equal("too much images (51/50)", Assert.ThrowsAny<Exception>(() => call.AddImage(new byte[1])).Message);
            // SetImage with a new key counts toward the limit like AddImage does.
            Assert.Equal("too much images (51/50)", Assert.ThrowsAny<Exception>(() => call.SetImage(100, new byte[1])).Message);
            var replacement = new byte[2];
            // Replacing an existing key adds no image, so it still works at 50.
            call.SetImage(5, replacement);
            Assert.Same(replacement, ((UploadPictures)call).Images[5]);
            // 200 is failure for uploads, and the images are cleared on failure as well.
            Assert.False(call.OnResult(new ResultModel<UploadPicturesModel> { Status = HttpStatusCode.OK }));
            Assert.Equal(0, call.CountImages());
        }

        [Fact]
        public void DeleteItemPlanningDeletesTheItemAndSucceedsWithoutErrors()
        {
            IEbayCallDeleteItemPlanning call = Resolve<IEbayCallDeleteItemPlanning>();
            Assert.Equal("Delete Sync item/planning", Request(call));
            // Before SetEbayItem the identifier already holds "1".
            Assert.Equal("1", ((DeleteItemPlanning)call).Identifier);
            call.SetEbayItem(new EbayItemKey(4711));
            Assert.Equal("4711", ((DeleteItemPlanning)call).Identifier);
            // Status 500 still counts as success because this call checks only for errors.
            Assert.True(call.OnResult(new ResultModel<object> { Status = HttpStatusCode.InternalServerError }));
        }

        [Fact]
        public void DeleteItemPlanningFailsOnlyWithAnError()
        {
            IEbayCallDeleteItemPlanning call = Resolve<IEbayCallDeleteItemPlanning>();
            // Notifications starts as a new model, but its Error list is null until set.
            var result = new ResultModel<object>();
            result.Notifications.Error = new List<string>();
            // An empty error list counts as success.
            Assert.True(call.OnResult(result));
            result.Notifications.Error.Add("not found");
            // Adding one error to the same result object makes the second call return false.
            Assert.False(call.OnResult(result));
        }
    }
}
