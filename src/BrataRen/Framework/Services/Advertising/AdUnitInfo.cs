/*
 * Defines the data passed with ad events: an ad unit description, plus an event data base class
 * with derived forms for errors, shown banners and received rewards. The properties have internal
 * setters, so code outside this assembly can set them only through the constructors. Each derived
 * constructor forwards the shared unit, network name and network data to the base and then adds
 * its own fields. Parameterless constructors leave every property at its type default of null or
 * zero.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.Advertising
{
    /**
     * This data structure is used and consumed by cross functional systems such as Analytics
     * so please reach out to the team before updating anything in them.
    */

    /// <summary>
    /// Data structure that holds information about an advertisement unit
    /// </summary>
    public class AdUnitInfo
    {
        public AdDeviceType deviceType { get; internal set; }

        /// Purpose/type of ad
        public string infoId { get; internal set; }

        /// Unique adUnitId, given by source
        public string adUnitId { get; internal set; }

        /// Ad format type
        public AdType adType { get; internal set; }
        
        /// <summary>
        /// Stores the four values as given, with no validation; null strings stay null.
        /// </summary>
        public AdUnitInfo(AdDeviceType deviceType, string infoId, string adUnitId, AdType adType)
        {
            this.deviceType = deviceType;
            this.infoId = infoId;
            this.adUnitId = adUnitId;
            this.adType = adType;
        }
    }

    /// <summary>
    /// All the relevant data for an ad event including ad unit information
    /// </summary>
    public class AdEventData
    {
        /// <summary>
        /// Leaves adUnitInfo, networkName and networkData all null.
        /// </summary>
        public AdEventData()
        {
        }

        /// <summary>
        /// networkName and networkData are optional and stay null when omitted.
        /// </summary>
        public AdEventData(AdUnitInfo adUnitInfo, string networkName = null, Dictionary<string, object> networkData = null)
        {
            this.adUnitInfo = adUnitInfo;
            this.networkName = networkName;
            this.networkData = networkData;
        }

        /// Data structure sharing information about the ad
        public AdUnitInfo adUnitInfo { get; internal set; }
        
        /// Name of the network the shown ad was served from
        public string networkName { get; internal set; }
        
        /// Extra network specific data
        public Dictionary<string, object> networkData { get; internal set; }

        /// <summary>
        /// Data for an ad action that finished without network details.
        /// </summary>
        public static AdEventData CreateCompletedEventData()
        {
            return new AdEventData();
        }
    }

    /// <summary>
    /// All the relevant data for an unsuccessful ad load including ad unit information
    /// e.g. AdErrorEventData : AdEventData
    /// </summary>
    public class AdErrorEventData : AdEventData
    {
        public AdErrorEventData()
        {
        }

        /// <summary>
        /// errorString defaults to null, so an error event may carry no message at all.
        /// </summary>
        public AdErrorEventData(AdUnitInfo adUnitInfo, string networkName = null, Dictionary<string, object> networkData = null, string errorString = null) 
            : base(adUnitInfo, networkName, networkData)
        {
            this.errorString = errorString;
        }
        
		/// Error string that is received from Ad Network may or may not be useful
        public string errorString { get; internal set; }
    }

    /// <summary>
    /// All the relevant data for an ad that has successfully shown including ad unit information
    /// </summary>
    public class AdBannerShownEventData : AdEventData
    {
        public AdBannerShownEventData()
        {
        }

        /// <summary>
        /// A null width or height leaves that property at 0; for example, passing width 320 and no
        /// height gives a 320 by 0 banner.
        /// </summary>
        public AdBannerShownEventData(AdUnitInfo adUnitInfo, string networkName = null, Dictionary<string, object> networkData = null, float? width = null, float? height = null) 
            : base(adUnitInfo, networkName, networkData)
        {
            if (width != null)
            {
                this.width = (float)width;
            }
            
            if (height != null)
            {
                this.height = (float)height;
            }
        }
        
        /// Banner width
        public float width { get; internal set; }
        
        /// Banner height
        public float height { get; internal set; }
    }

    /// <summary>
    /// All the relevant data for an ad that has been skipped/whose reward has been received
    /// </summary>
    public class RewardReceivedEventData : AdEventData
    {
        public RewardReceivedEventData()
        {
        }

        /// <summary>
        /// A null amount leaves amount at 0 and a null currencyType stays null, so a reward event
        /// built with only an ad unit reports an amount of 0 with no currency.
        /// </summary>
        public RewardReceivedEventData(AdUnitInfo adUnitInfo, string networkName = null, Dictionary<string, object> networkData = null, string currencyType = null, float? amount = null) 
            : base(adUnitInfo, networkName, networkData)
        {
            this.currencyType = currencyType;
            if (amount != null)
            {
                this.amount = (float)amount;   
            }
        }

        /// Type of Currency
        public string currencyType { get; internal set; }
        
        /// Amount of Currency
        public float amount { get; internal set; }
    }
}
