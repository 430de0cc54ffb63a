/*
 * Declares the ad formats and ad networks used as labels when reporting ad results. It also holds
 * fallback state for each of banner, full, more and video: a failed flag and the last fallback
 * order, exposed through plain get and set pairs. The pairs are independent, and nothing here
 * changes one when another is set, so any sequencing is left to callers.
 */
namespace NeocortexData
{
    public class NeocortexFallBack
    {
        /// <summary>
        /// Members take values 0 to 4 in declaration order, so AdTypeNone is the default of an
        /// unset field; reordering changes any stored or compared integers.
        /// </summary>
        public enum AdTypeEnum
        {
            AdTypeNone,
            AdTypeBanner,
            AdTypeFull,
            AdTypeMore,
            AdTypeVideo
        }

        /// <summary>
        /// Values run 0 to 9 in declaration order; inserting a member shifts every later value.
        /// </summary>
        public enum AdChannelEnum
        {
            AdChannelAdMob,
            AdChannelFlurry,
            AdChannelAppLovin,
            AdChannelChartboost,
            AdChannelCustomPopup,
            AdChannelVungle,
            AdChannelAdcolony,
            AdChannelFb,
            AdChannelPokkt,
            AdChannelUnityads,
        }

        private bool isBannerFallBackFailed;
        private bool isFullFallBackFailed;
        private bool isMoreFallBackFailed;
        private bool isVideoFallBackFailed;
        /// <summary>
        /// Orders start at -1 and flags at false, so a fresh instance reports no failure and no
        /// recorded order until a setter runs.
        /// </summary>
        private int lastBannerFallBackOrder = -1;
        private int lastFullFallBackOrder = -1;
        private int lastMoreFallBackOrder = -1;
        private int lastVideoFallBackOrder = -1;

        #region AD Type Identifiers

        public bool getIsBannerFallBackFailed()
        {
            return isBannerFallBackFailed;
        }

        public void setIsBannerFallBackFailed(bool val)
        {
            isBannerFallBackFailed = val;
        }

        public int getLastBannerFallBackOrder()
        {
            return lastBannerFallBackOrder;
        }

        public void setLastBannerFallBackOrder(int val)
        {
            lastBannerFallBackOrder = val;
        }

        public bool getIsFullFallBackFailed()
        {
            return isFullFallBackFailed;
        }

        public void setIsFullFallBackFailed(bool val)
        {
            isFullFallBackFailed = val;
        }

        public int getLastFullFallBackOrder()
        {
            return lastFullFallBackOrder;
        }

        public void setLastFullFallBackOrder(int val)
        {
            lastFullFallBackOrder = val;
        }

        public bool getIsMoreFallBackFailed()
        {
            return isMoreFallBackFailed;
        }

        public void setIsMoreFallBackFailed(bool val)
        {
            isMoreFallBackFailed = val;
        }

        public int getLastMoreFallBackOrder()
        {
            return lastMoreFallBackOrder;
        }

        public void setLastMoreFallBackOrder(int val)
        {
            lastMoreFallBackOrder = val;
        }

        public bool getIsVideoFallBackFailed()
        {
            return isVideoFallBackFailed;
        }

        public void setIsVideoFallBackFailed(bool val)
        {
            isVideoFallBackFailed = val;
        }

        public int getLastVideoFallBackOrder()
        {
            return lastVideoFallBackOrder;
        }

        public void setLastVideoFallBackOrder(int val)
        {
            lastVideoFallBackOrder = val;
        }

        #endregion AD Type Identifiers
    }
}
