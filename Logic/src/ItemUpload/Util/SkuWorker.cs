/*
 * Creates the destination-mall ID of every SKU option: one tracked task per option across all
 * models, with at most 4 running at once. Each task sends the model ID and option name through
 * TouchItem.SetSkuOption and stores the returned Message as the option's ID. The model IDs must
 * already be set, which JointSkuOption does before it runs this worker.
 */
using Base.MTask;
using Logic.MallDef;
using Logic.Touch;
using AppBase.PlatItemDef;
using Base;
using Logic.Common;

namespace Logic.ItemUpload.Util
{
    public class SkuOptionSetTask : TaskResult
    {
        public Mall DestMall;
        public SkuModel Model;
        public SkuOption Option;

        protected override async void DoStart()
        {
            var ret = await TouchItem.SetSkuOption( DestMall, Model.ID, Option.Name );
            if ( ret.Success ) {
                Option.ID = ret.Message;
                Success();
            } else {
                // A failed option fails this task with the returned message, which JointSkuOption
                // passes on as its failure reason.
                Fail( ret.Message );
            }
        }
    }

    public class SkuOptionSetWorker : TaskTrackDepends
    {
        public Mall DestMall;
        public PlatItem DestItem;

        protected override void CreateDepends()
        {
            SetDependParalCount( 4 );
            foreach ( var m in DestItem.SkuModels ) {
                foreach ( var o in m.Options ) {
                    var task = new SkuOptionSetTask() {
                        DestMall = DestMall,
                        Model = m,
                        Option = o,
                    };
                    AddTrackTask( task );
                }
            }
        }

        protected override void OnDependCount()
        {
            OnProgress?.Invoke( $"正在处理SKU {TotalCount}" );
        }
    }
}
