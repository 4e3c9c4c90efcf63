/*
 * Runs the upload of one source item to a destination mall as a fixed chain of async steps:
 * analyze, translate, choose mall and category, match properties, set SKU models, then download,
 * format and upload images and finally add the item. Each step returns null on success or a
 * failure reason, and Execute turns a reason or exception into Fail and stops the chain. The steps
 * pass their work on through the SrcItem, DestItem, DestMall and UpPropList fields, so each step
 * relies on the fields set by the steps before it. Sub-workers run in DependTaskPool and report
 * through OnProgress, which forwards to the uploader tagged with this upload's Guid. Success and
 * Fail report to the uploader and may call KickMall on the chosen mall.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Base;
using Logic.DataBase;
using Logic.Common;
using Logic.ItemUpload.Util;
using Logic.PropAdapter;
using Logic.Touch;
using AppBase.ImageExt;
using AppBase.ItemAnalyze;
using AppBase.PlatItemDef;
using AppBase.PlatCateDef;
using AppBase.Common;
using Base.MTask;

namespace Logic.ItemUpload
{

    public class ItemUploadTask : TaskBase
    {
        public ETouchMode TouchMode = ETouchMode.ApiOnly;
        public ItemUploader Uploader;
        public UploadInfo UploadInfo;
        public ItemUploadParam UploadParam;

        /// <summary>
        /// Set by AnalyzeSrcItem; TranslateItem copies it into DestItem, and UploadItem passes it
        /// on again.
        /// </summary>
        PlatItem SrcItem;
        /// <summary>
        /// Created by TranslateItem and changed by every later step; it stays null if the chain
        /// stops before TranslateItem, which Fail allows for.
        /// </summary>
        PlatItem DestItem;
        /// <summary>
        /// Chosen by ChoseMallCate and null before that step runs.
        /// </summary>
        MallDef.Mall DestMall;
        /// <summary>
        /// Filled by MatchProperty and read only by UploadItem.
        /// </summary>
        List<PropUpload> UpPropList;

        #region 回调
        /// <summary>
        /// Installed as OnProgress in DoStart, so the progress text of every sub-task reaches the
        /// uploader tagged with this upload's Guid.
        /// </summary>
        void RefreshProg( string prog )
        {
            Uploader.OnUploadProgress?.Invoke( UploadInfo.Guid, prog );
        }
        /// <summary>
        /// MinPrice is recalculated before the event is built, because the prices were rewritten in
        /// TranslateItem. The mall's count is raised after the success event. With LimitPerMall 5,
        /// the fifth success raises UploadCount to 5 and the mall is kicked.
        /// </summary>
        void Success()
        {
            GLogger.Info( $"上货{UploadInfo.SrcBrief}: 成功" );
            IsSelfFinishedFlag = true;
            DestItem.CalcMinMaxPrice( true );
            UploadSuccess e = new UploadSuccess();
            e.Guid = UploadInfo.Guid;
            e.SrcPlat = UploadInfo.SrcPlat;
            e.SrcId = UploadInfo.SrcId;
            e.DestId = DestItem.ID;
            e.Title = DestItem.Title;
            e.MallAcc = DestMall.Account;
            e.LeafCatId = DestItem.LeafCateId;
            e.MinPrice = DestItem.MinPrice;
            Uploader.OnUploadSucceed.Invoke( UploadInfo.Guid, e );
            DestMall.IncUploadCount();
            if ( DestMall.UploadCount >= UploadParam.LimitPerMall ) {
                Uploader.KickMall( DestMall, $"已上够{UploadParam.LimitPerMall}" );
            }
        }
        /// <summary>
        /// Can run at any step, even before DestItem or DestMall exist, so the event falls back to
        /// empty strings for those fields.
        /// </summary>
        void Fail( string reason )
        {
            GLogger.Error( $"上货{UploadInfo.SrcBrief}: {reason}" );
            IsSelfFinishedFlag = true;
            UploadFail e = new UploadFail();
            e.Guid = UploadInfo.Guid;
            e.SrcPlat = UploadInfo.SrcPlat;
            e.SrcId = UploadInfo.SrcId;
            e.Title = DestItem == null ? string.Empty : DestItem.Title;
            e.MallAcc = DestMall == null ? string.Empty : DestMall.Account;
            e.LeafCatId = DestItem == null ? string.Empty : DestItem.LeafCateId;
            e.ErrMsg = reason;
            Uploader.OnUploadFailed.Invoke( UploadInfo.Guid, e );
            // Reasons that contain these markers also hand the chosen mall, with the reason, to
            // KickMall.
            if ( reason.Contains( "达到上限" ) || reason.Contains( "限制编辑" ) || reason.Contains( "惩罚" ) ) {
                Uploader.KickMall( DestMall, reason );
                return;
            }
            if ( reason.Contains( "商品上限" ) ) {
                Uploader.KickMall( DestMall, reason );
                return;
            }
        }

        /// <summary>
        /// Runs one step. A thrown exception is logged and turned into a failure reason, so it ends
        /// the chain through Fail like a returned reason does.
        /// </summary>
        async Task<bool> Execute( BAction<Task<string>> func )
        {
            string ret;
            try {
                ret = await func();
            } catch ( Exception ex ) {
                GLogger.Exception( ex.ToString() );
                ret = $"出现异常{func}";
            }
            // A killed task stops here without calling Fail, even when the step itself passed, so
            // an interrupted upload is not reported as a failed one.
            if ( IsKilled )
                return false;
            if ( ret == null )
                return true;
            Fail( ret );
            return false;
        }
        /// <summary>
        /// The order is required: each step reads the fields that the steps before it filled in.
        /// The first step that fails ends the method, and Success runs only after all nine steps
        /// pass.
        /// </summary>
        protected override async void DoStart()
        {
            // Set before the first step because every step passes OnProgress on to its sub-tasks.
            OnProgress = new Action_S( RefreshProg );
            SetDependParalCount( 4 );
            if ( !await Execute( AnalyzeSrcItem ) )
                return;
            if ( !await Execute( TranslateItem ) )
                return;
            if ( !await Execute( ChoseMallCate ) )
                return;
            if ( !await Execute( MatchProperty ) )
                return;
            if ( !await Execute( JointSkuOption ) )
                return;
            if ( !await Execute( DownloadImage ) )
                return;
            if ( !await Execute( FormatImage ) )
                return;
            if ( !await Execute( UploadImage ) )
                return;
            if ( !await Execute( UploadItem ) )
                return;
            Success();
        }
        /// <summary>
        /// Both images are released with null checks, since an interrupt can come before analysis
        /// or translation has created the items.
        /// </summary>
        protected override void DoInterrupt()
        {
            base.DoInterrupt();
            SrcItem?.ReleaseImage();
            DestItem?.ReleaseImage();
        }
        protected override void DoFinish()
        {
            base.DoFinish();
            SrcItem?.ReleaseImage();
            DestItem?.ReleaseImage();
        }

        #endregion


        /// <summary>
        /// 解析:国拍达淘
        /// </summary>
        public async Task<string> AnalyzeSrcItem()
        {
            AnalyzeTask_Base task = null;
            // The analysis method for each source platform comes from UploadParam. The task runs
            // in the uploader's AnalyzePool, not in this task's DependTaskPool.
            switch ( UploadInfo.SrcPlat ) {
                case EPlat.Pinduoduo:
                    task = ItemAnalyzeTool.CreateTask_PinDD( UploadInfo.SrcId, UploadParam.AnalyzeMethod_PinDD );
                    break;
                case EPlat.Taobao:
                    task = ItemAnalyzeTool.CreateTask_TaoBao( UploadInfo.SrcId, UploadParam.AnalyzeMethod_TaoBao );
                    break;
                case EPlat.Ali1688:
                    task = ItemAnalyzeTool.CreateTask_1688( UploadInfo.SrcId, UploadParam.AnalyzeMethod_1688 );
                    break;
            }
            task.OnProgress += OnProgress;
            await task.AwaitDrive( Uploader.AnalyzePool );
            var retInfo = task.RetItem;
            // An analysis that ends without a result fails the step, so no later step runs without
            // SrcItem.
            if ( retInfo == null ) {
                return $"分析{UploadInfo.SrcBrief}无结果";
            }
            if ( !retInfo.Success ) {
                return retInfo.Message;
            }
            SrcItem = retInfo.Result;
            // The checks run in order and the first one that fails gives the reason. Postage above
            // MaxPostage is rejected even when the postage handling mode would add it to the
            // price.
            if ( !SrcItem.IsOnSale ) {
                return "商品已下架或库存为0";
            }
            if ( SrcItem.MaxPrice == 0 ) {
                return "价格取错为0";
            }
            if ( SrcItem.Postage > UploadParam.MaxPostage ) {
                return $"邮费超过{UploadParam.MaxPostage}元";
            }
            if ( UploadParam.PostageProc == EPostageProc.Filter ) {
                if ( SrcItem.Postage > 0 )
                    return "商品不包邮";
            }
            if ( UploadParam.SendTimeProc == ESendTimeProc.RejectExceed2Days ) {
                // The test uses >=, so a DeliveryTime of exactly 48 is rejected and 47 passes; the
                // second option works the same way with 72.
                if ( SrcItem.DeliveryTime >= 48 )
                    return "超过2天发货";
            }
            if ( UploadParam.SendTimeProc == ESendTimeProc.RejectExceed3Days ) {
                if ( SrcItem.DeliveryTime >= 72 )
                    return "超过3天发货";
            }
            return null;
        }

        public async Task<string> TranslateItem()
        {
            // The SKU model and option IDs from the source are cleared so that only IDs from the
            // destination mall remain. JointSkuOption and SkuOptionSetWorker fill them in later.
            DestItem = SrcItem.Reparse();
            foreach ( var model in DestItem.SkuModels ) {
                model.ID = null;
                model.Options.ForEach( o => o.ID = null );
            }
            // The custom brand is set before the filter check, so a custom brand is also checked
            // against TitleFilterWords.
            if ( UploadParam.BrandProc == EBrandProc.Custom ) {
                if ( !string.IsNullOrEmpty( UploadParam.CustomBrand ) ) {
                    DestItem.SetAttr( Define.AttrBrand, UploadParam.CustomBrand );
                }
            }
            string brand = DestItem.GetAttr( Define.AttrBrand );
            string word = StringTool.FindWord( brand, UploadParam.TitleFilterWords );
            if ( !string.IsNullOrEmpty( word ) ) {
                return $"品牌被 {word} 过滤";
            }

            if ( UploadParam.UseCustomTitle ) {
                if ( !string.IsNullOrEmpty( UploadInfo.CustomTitle ) ) {
                    DestItem.Title = UploadInfo.CustomTitle;
                }
            }
            // The title is built in this order: remove the reject words, add the prefix, then cut.
            // The prefix therefore counts toward the 60 limit, and the minimum length is checked
            // on the final, cut title after it has been reported through OnUpdateTitle.
            DestItem.Title = DestItem.Title.ReplaceString( "", UploadParam.TitleRejectWords );
            DestItem.Title = UploadParam.TitlePrefix + DestItem.Title;
            if ( UploadParam.CutLongTitle )
                DestItem.Title = DestItem.Title.Utf8Cut( 60 );
            Uploader.OnUpdateTitle?.Invoke( UploadInfo.Guid, DestItem.Title );
            if ( UploadParam.TitleMinLength > DestItem.Title.Utf8Length() ) {
                return $"标题长度小于{UploadParam.TitleMinLength}";
            }
            // The filter words are checked a second time on the final title, so a filter word
            // inside TitlePrefix also rejects the item.
            word = StringTool.FindWord( DestItem.Title, UploadParam.TitleFilterWords );
            if ( !string.IsNullOrEmpty( word ) ) {
                return $"标题被 {word} 过滤";
            }

            // A description that holds an ignore word is dropped and then falls back to the title,
            // the same as an empty one.
            if ( StringTool.ContainsWord( DestItem.Description, UploadParam.DescIgnoreWords ) ) {
                DestItem.Description = string.Empty;
            }
            if ( string.IsNullOrEmpty( DestItem.Description ) ) {
                DestItem.Description = DestItem.Title;
            }

            // The SKU clean-up steps run in this order before counting. OffSaleCheapSku gets 0
            // when DisableCheapSku is off. The item fails only if no SKU is left on sale.
            DestItem.RejectOptionWithFilterWord( UploadParam.SkuOptionFilterWords );
            DestItem.RejectOptionWithLongName( 30 );
            DestItem.RejectModelWithOneOption( 2 );
            DestItem.MergeModelUntil( 2 );
            DestItem.SortSkuOptions();
            DestItem.OffSaleCheapSku( UploadParam.DisableCheapSku ? UploadParam.CheapSkuPrice : 0 );
            if ( DestItem.SkuProducts.Count > Define.MaxSkuCount )
                DestItem.RejectTooMuchOptions( Define.MaxSkuCount );
            if ( DestItem.OnSaleSkuCount == 0 )
                return "所有的SKU均被剔除";

            // Price example: price 10 with PriceMulti 1.2 gives 12, and a random add of 0.5 gives
            // 12.5. The ratio 1.25 is above 1.08, so the price is set back to 10.8. Postage is
            // added after this cap, so it can raise the price more than 8%. PriceIntPart then cuts
            // 10.8 down to 10.
            foreach ( var sku in DestItem.SkuProducts ) {
                float price = PriceTool.PriceMulti( sku.Price, UploadParam.PriceMulti );
                // A random amount between PriceAddMin and PriceAddMax is added.
                price = PriceTool.PriceAddRand( price, UploadParam.PriceAddMin, UploadParam.PriceAddMax );
                if ( ( price / sku.Price ) > 1.08 )
                    price = PriceTool.PriceMulti( sku.Price, 1.08f );
                if ( UploadParam.PostageProc == EPostageProc.AddtoPrice ) {
                    price = PriceTool.PriceAdd( price, DestItem.Postage );
                }
                if ( UploadParam.PriceIntPart ) {
                    price = (int)price;
                }
                sku.SetPrice( price );
                // Stock is capped at MaxStockForSku, and any stock below MinStockToZero becomes 0.
                int stock = sku.Stock;
                if ( stock > UploadParam.MaxStockForSku )
                    stock = UploadParam.MaxStockForSku;
                if ( stock < UploadParam.MinStockToZero )
                    stock = 0;
                sku.SetStock( stock );
            }
            DestItem.GroupCount = UploadParam.GroupCount;
            DestItem.BuyLimit = UploadParam.BuyLimit;
            DestItem.OrderLimit = UploadParam.OrderLimit;
            DestItem.IsPunishTen = UploadParam.PunishTen;
            DestItem.IsRefundInWeek = UploadParam.RefundInWeek;
            DestItem.IsFruitClaim = UploadParam.FruitClaim;
            // Outer_SN carries the encoded source platform and ID of the item.
            DestItem.Outer_SN = SrcItemIdEnt.Encrypt_NorveNor_ID( SrcItem.Plat, SrcItem.ID );
            if ( UploadParam.IsPresale ) {
                DestItem.PreSaleStamp = UploadParam.PresaleStamp.ToStampCeling_S();
            }
            return null;
        }

        /// <summary>
        /// 解析:匹配
        /// </summary>
        public async Task<string> ChoseMallCate()
        {
            // CandMalls is the uploader's own list, which is changed in place. Loop moves the
            // chosen mall to the end, so the next upload takes the next mall. Random shuffles the
            // list and takes the first entry. Sequence and Each take the first entry and leave the
            // list unchanged.
            var mallList = Uploader.CandMalls;
            if ( mallList.Count == 0 )
                return "无店铺可选";
            switch ( UploadParam.MallAllot ) {
                case EMallAllot.Sequence:
                case EMallAllot.Each:
                    DestMall = mallList[0];
                    break;
                case EMallAllot.Loop:
                    DestMall = mallList[0];
                    mallList.RemoveAt( 0 );
                    mallList.Add( DestMall );
                    break;
                case EMallAllot.Random:
                    mallList.Disturb( 0 );
                    DestMall = mallList[0];
                    break;
            }
            Uploader.OnChosedMall?.Invoke( UploadInfo.Guid, DestMall );

            PlatCate chosedCate = null;
            // The source category is used only for a Pinduoduo source that has a leaf category.
            // FixOne looks up FixCateId in PinDDCateTree.
            if ( UploadParam.CateMethod == ECateMethod.UseSource ) {
                if ( SrcItem.Plat == EPlat.Pinduoduo ) {
                    if ( SrcItem.LeafCate != null )
                        chosedCate = SrcItem.LeafCate;
                }
            }
            if ( UploadParam.CateMethod == ECateMethod.FixOne ) {
                chosedCate = PinDDCateTree.Instance.GetCate( UploadParam.FixCateId );
            }
            // This is the fallback when the cases above give no category, including a lookup that
            // returns null. The category is inferred from the final title through TouchItem, and
            // CateAgent picks the best result for this mall.
            if ( chosedCate == null ) {
                OnProgress?.Invoke( "正在匹配类目" );
                var retCate = await TouchItem.AnalyzeCate( DestMall, DestItem.Title, ETouchMode.MmsFirst );
                if ( !retCate.Success ) {
                    return retCate.Message;
                }
                chosedCate = Singleton<CateAgent>.Instance.GetBestCate( DestMall, retCate.Result );
            }
            DestItem.SetCate( chosedCate );
            Uploader.OnChosedCate?.Invoke( UploadInfo.Guid, DestItem.LeafCate );
            return null;

        }
        /// <summary>
        /// 解析:属性
        /// </summary>
        public async Task<string> MatchProperty()
        {
            // Runs in DependTaskPool. Its property list is kept for UploadItem.
            var task = new PropMatcher() {
                TargetMall = DestMall,
                TargetItem = DestItem,
                UploadParam = UploadParam,
                OnProgress = OnProgress,
            };
            await task.AwaitDrive( DependTaskPool );
            if ( !task.IsSuccess ) {
                return task.RetError;
            }
            UpPropList = task.RetValue;
            return null;
        }
        public async Task<string> JointSkuOption()
        {
            OnProgress?.Invoke( "正在处理SKU" );
            // The templates depend on the leaf category chosen in ChoseMallCate, so this step must
            // come after it.
            var retInfo = await TouchItem.QuerySkuModelTmpl( DestMall, DestItem.LeafCateId, ETouchMode.ApiFirst );
            if ( !retInfo.Success ) {
                return retInfo.Message;
            }
            List<ModelTmpl> tmplList = retInfo.Result;
            // Each model takes one template in this order: a fuzzy name match, then a template
            // whose name contains the given word, then the first remaining template. A template
            // that is taken is removed, so no two models share one. With three models and two
            // templates, the third model gets nothing and the step fails.
            foreach ( var model in DestItem.SkuModels ) {
                for ( int i = 0; i < tmplList.Count; ++i ) {
                    var tmpl = tmplList[i];
                    if ( model.Name.IsPuzzyMatch( tmpl.Name ) ) {
                        model.ID = tmpl.Id;
                        model.Name = tmpl.Name;
                        tmplList.RemoveAt( i );
                        break;
                    }
                }
                if ( string.IsNullOrEmpty( model.ID ) ) {
                    var tmpl = tmplList.Find( t => t.Name.Contains( "颜色" ) );
                    if ( tmpl != null ) {
                        model.ID = tmpl.Id;
                        model.Name = tmpl.Name;
                        tmplList.Remove( tmpl );
                    }
                }
                if ( string.IsNullOrEmpty( model.ID ) ) {
                    if ( tmplList.Count > 0 ) {
                        var tmpl = tmplList[0];
                        model.ID = tmpl.Id;
                        model.Name = tmpl.Name;
                        tmplList.RemoveAt( 0 );
                    }
                }
                if ( string.IsNullOrEmpty( model.ID ) ) {
                    return $"规格: {model.Name} 匹配失败";
                }
            }

            // Runs only after every model has a destination ID, because each option is created
            // under its model's ID.
            var task = new SkuOptionSetWorker() {
                DestMall = DestMall,
                DestItem = DestItem,
                OnProgress = OnProgress,
            };
            await task.AwaitDrive( DependTaskPool );
            return task.IsSuccess ? null : task.RetError;
        }

        public async Task<string> DownloadImage()
        {
            // Duplicate source URLs are removed before the first and last images are dropped, so
            // the removal flags act on the list without duplicates. Each removal first checks that
            // the list is not empty.
            DestItem.CreateAllImages( Uploader.ImagePool );
            DestItem.Gallerys.UnDuplicate( o => o.SrcUrl as object );
            DestItem.Details.UnDuplicate( o => o.SrcUrl as object );
            if ( UploadParam.RemoveFirstGallery && DestItem.Gallerys.Count > 0 ) {
                DestItem.Gallerys.RemoveAt( 0 );
            }
            if ( UploadParam.RemoveFirstDetail && DestItem.Details.Count > 0 ) {
                DestItem.Details.RemoveAt( 0 );
            }
            if ( UploadParam.RemoveLastDetail && DestItem.Details.Count > 0 ) {
                DestItem.Details.RemoveAt( DestItem.Details.Count - 1 );
            }
            var task = new ImageDownloadWorker() {
                DestItem = DestItem,
                UseSrcLink = UploadParam.UseDirectPicLink,
                OnProgress = OnProgress,
            };
            await task.AwaitDrive( DependTaskPool );
            return task.IsSuccess ? null : task.RetError;
        }
        public async Task<string> FormatImage()
        {
            var task = new ImageFormatWorker() {
                DestItem = DestItem,
                OnProgress = OnProgress,
            };
            await task.AwaitDrive( DependTaskPool );
            // Formatting itself never fails the step. Images that did not pass are removed here,
            // and a SKU image that did not pass is set to null and later replaced with the first
            // gallery image.
            DestItem.Gallerys.RemoveAll( i => i.FormatUnPassed );
            DestItem.Details.RemoveAll( i => i.FormatUnPassed );
            DestItem.SkuProducts.ForEach( sku => {
                if ( sku.Image != null && sku.Image.FormatUnPassed )
                    sku.Image = null;
            } );
            // The gallery is filled with distinct SKU images up to FillGalleryCount. Example: 3
            // gallery images, FillGalleryCount 5 and 4 distinct SKU images gives 2 added images,
            // for 5 in all.
            if ( UploadParam.FillGalleryCountWithOther ) {
                if ( DestItem.Gallerys.Count < UploadParam.FillGalleryCount ) {
                    var skuImages = new List<ItemImage>();
                    DestItem.SkuProducts.ForEach( sku => skuImages.Add( sku.Image ) );
                    skuImages.RemoveAll( o => o == null );
                    skuImages.UnDuplicate();
                    while ( DestItem.Gallerys.Count < UploadParam.FillGalleryCount && skuImages.Count > 0 ) {
                        DestItem.Gallerys.Add( skuImages[0] );
                        skuImages.RemoveAt( 0 );
                    }
                }
            }

            // The shuffle comes before the cap of 10, so with RandGallerySequence on, which
            // gallery images survive the cap is also random.
            if ( UploadParam.RandGallerySequence ) {
                DestItem.Gallerys.Disturb();
            }

            if ( DestItem.Gallerys.Count == 0 ) {
                return "商品缺少主图";
            }
            if ( UploadParam.FilterGalleryCount && DestItem.Gallerys.Count < UploadParam.MinGalleryCount ) {
                return $"主图数量不足{UploadParam.MinGalleryCount}张";
            }
            // Only the first 10 gallery and 20 detail images are kept, so the main picture stays;
            // extra ones are released from the end.
            while ( DestItem.Gallerys.Count > 10 ) {
                DestItem.Gallerys[10].Release();
                DestItem.Gallerys.RemoveAt( 10 );
            }
            while ( DestItem.Details.Count > 20 ) {
                DestItem.Details[20].Release();
                DestItem.Details.RemoveAt( 20 );
            }
            // Both fallbacks use the first gallery image, which exists because an empty gallery
            // was rejected above.
            if ( DestItem.Details.Count == 0 ) {
                DestItem.Details.Add( DestItem.Gallerys[0] );
            }
            foreach ( var sku in DestItem.SkuProducts ) {
                if ( sku.Image == null )
                    sku.Image = DestItem.Gallerys[0];
            }
            return null;
        }
        public async Task<string> UploadImage()
        {
            var task = new ImageUploadWorker {
                DestMall = DestMall,
                DestItem = DestItem,
                UseSrcLink = UploadParam.UseDirectPicLink,
                OnProgress = OnProgress,
            };
            await task.AwaitDrive( DependTaskPool );
            return task.IsSuccess ? null : task.RetError;
        }
        public async Task<string> UploadItem()
        {
            // The result converts to bool as success, and on failure its Message is the reason.
            var ret = await TouchItem.AddItem( DestMall, SrcItem, DestItem, UploadParam, UpPropList, OnProgress );
            return ret ? null : ret.Message;

        }
    }
}
