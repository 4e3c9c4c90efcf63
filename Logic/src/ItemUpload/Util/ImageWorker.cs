/*
 * Downloads, formats and uploads an item's images. Each worker collects the images that need work
 * and adds one tracked task per image, run in parallel with limits of 10, 8 and 4 tasks. Each
 * worker reports its TotalCount through OnProgress. An image whose source URL contains a
 * PddImageKeys word is neither downloaded nor uploaded when UseSrcLink is set, and its source URL
 * is used as its destination URL.
 */
using System.Collections.Generic;
using Base;
using Logic.Common;
using Logic.MallDef;
using Logic.Touch;
using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatItemDef;
using Base.MTask;


namespace Logic.ItemUpload.Util
{
	public class ImageDownloadTask : TaskResult
	{

		public ItemImage Image;

		public override bool IsUnruly => true;

		/// <summary>
		/// Success or failure follows only the result of Download.
		/// </summary>
		protected override async void DoStart()
		{
			if ( await Image.Download() ) {
				Success();
			} else {
				Fail();
			}
		}
	}

	public class ImageDownloadWorker : TaskTrackDepends
	{
		public PlatItem DestItem;
		public bool UseSrcLink;

		protected override void CreateDepends()
		{
			SetDependParalCount( 10 );
			var images = DestItem.GetCareImages();
			foreach ( var img in images ) {
				// These images are skipped here because ImageUploadWorker reuses their source URL.
				if ( UseSrcLink && img.SrcUrl.ToLower().ContainsWord( Define.PddImageKeys ) )
					continue;
				if ( !img.NeedDownload )
					continue;
				var task = new ImageDownloadTask() {
					Image = img,
				};
				AddTrackTask( task );
			}
		}
		protected override void OnDependCount()
		{
			OnProgress?.Invoke( $"正在下载图片 {TotalCount}" );
		}


	}

	public class ImageFormatTask : TaskResult
	{

		public ItemImage Image;
		public ImageRule Rule;

		public override bool IsUnruly => true;

		/// <summary>
		/// A failed rule still ends in Success, so one bad image does not fail the worker. The
		/// image is marked UnPassed and released, and FormatImage drops it afterwards.
		/// </summary>
		protected override async void DoStart()
		{
			if ( await Image.ApplyRule( Rule ) ) {
				Image.FormatState = ItemImage.EFormatState.Passed;
				Success();
			} else {
				Image.FormatState = ItemImage.EFormatState.UnPassed;
				Image.Release();
				Success();
			}
		}

	}

	public class ImageFormatWorker : TaskTrackDepends
	{

		public PlatItem DestItem;

		protected override void CreateDepends()
		{
			SetDependParalCount( 8 );
			// The set makes sure an image found in several lists is formatted only once. It gets
			// the rule of the first list it appears in: gallery first, then detail, then SKU.
			var images = new HashSet<ItemImage>();
			foreach ( var img in DestItem.Gallerys ) {
				if ( img == null )
					continue;
				if ( !images.Add( img ) )
					continue;
				if ( !img.NeedFormat )
					continue;
				var task = new ImageFormatTask() {
					Image = img,
					Rule = ItemImageExt.GalleryRule,
				};
				AddTrackTask( task );
			}
			foreach ( var img in DestItem.Details ) {
				if ( img == null )
					continue;
				if ( !images.Add( img ) )
					continue;
				if ( !img.NeedFormat )
					continue;
				var task = new ImageFormatTask() {
					Image = img,
					Rule = ItemImageExt.DetailRule,
				};
				AddTrackTask( task );
			}
			foreach ( var sku in DestItem.SkuProducts ) {
				var img = sku.Image;
				if ( img == null )
					continue;
				if ( !images.Add( img ) )
					continue;
				if ( !img.NeedFormat )
					continue;
				var task = new ImageFormatTask() {
					Image = img,
					Rule = ItemImageExt.SkuRule,
				};
				AddTrackTask( task );
			}

		}
		protected override void OnDependCount()
		{
			OnProgress?.Invoke( $"正在转换图片 {TotalCount}" );
		}
	}

	public class ImageUploadTask : TaskResult
	{
		public Mall DestMall;
		public ItemImage Image;

		public override bool IsUnruly => true;

		protected override async void DoStart()
		{
			// The image is released on both paths once the upload is done. On success, the
			// returned Message becomes DestUrl.
			var ret = await TouchItem.UploadImage( DestMall, Image, Image.SrcUrl );
			if ( ret.Success ) {
				Image.DestUrl = ret.Message;
				Image.Release();
				Success();
			} else {
				Image.Release();
				Fail( ret.Message );
			}
		}
	}

	public class ImageUploadWorker : TaskTrackDepends
	{
		public Mall DestMall;
		public PlatItem DestItem;
		public bool UseSrcLink;

		protected override void CreateDepends()
		{
			SetDependParalCount( 4 );
			var images = DestItem.GetCareImages();
			foreach ( var img in images ) {
				// These images keep their source URL as the destination URL and are not uploaded.
				if ( UseSrcLink && img.SrcUrl.ToLower().ContainsWord( Define.PddImageKeys ) ) {
					img.DestUrl = img.SrcUrl;
				} else {
					if ( !img.NeedUpload )
						continue;
					var task = new ImageUploadTask() {
						DestMall = DestMall,
						Image = img,
					};
					AddTrackTask( task );
				}
			}
		}
		protected override void OnDependCount()
		{
			OnProgress?.Invoke( $"正在上传图片 {TotalCount}" );
		}


	}
}
