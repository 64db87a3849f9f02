using IAPC.Metro.Util;
using System;
using System.Collections.Generic;

namespace IAPC.Metro.Core
{
    /**
     * Main class of Plugin. A singleton instance of the class: IAPCross
     * Features:
     * - Load Listing information of the App/Product.
     * - Get Full Information about the current app
     * - Check if App/Product has an active licence
     * - Purchase an App/Product from the Application/Windows Store
     * - Get the receipt of a purchased product (use PurchaseTemplate.ParseReceipt to get value of neccessary data from the string reciept given here )      
     */
	public class IAPCrossMetro : IDisposable
	{
        //Plugin Version 
        public const string Version = "1.1.0";
        /// <summary>
        /// Created lazily by Instance and never reset; Dispose does not clear it, so the same
        /// object is handed out for the process lifetime.
        /// </summary>
        private static IAPCrossMetro instance;
        /// <summary>
        /// Captured once at construction from Settings; later changes to Settings.isSimulator do
        /// not reach an existing instance.
        /// </summary>
        private bool isSimulator;

        /*
        *	Gets the instance for the class
        */
        public static IAPCrossMetro Instance
        {
            get
            {
                // Not locked, so two threads reaching this check together could each construct an
                // instance and log twice.
                if (instance == null)
                {
                    bool simulator = false;
                    // Settings.Instance can be null in the editor when the resource is missing, so
                    // the simulator flag then falls back to false.
                    if (Settings.Instance != null)
                    {
                        simulator = Settings.Instance.isSimulator;
                    }
                    
                    instance = new IAPCrossMetro(simulator);
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Marked with error set to true, so any caller still using it fails to compile rather than
        /// reading the constant false.
        /// </summary>
        [Obsolete("Use IsLoaded",true)]
        public bool IsInitialized { get { return false; } }
        
        [Obsolete("Use IsLoadInProgress",true)]
        public bool IsInitializeInProgress { get { return false; } }
        
        /**
         * Return true if Database has been loaded ie: LoadListingInformation was called and sucessfully got the Listing Information
         * Returns false if Error
         */
        public bool IsLoaded { get; private set; }
        /**
         * Return true if LoadListingInformation operation is in progress
         * False if not in progress
         * Also applies if you set callback while calling LoadListingInformation*  .
         */
        public bool IsLoadInProgress {get;private set;}
        /**
         * A Dictionary with product id of the app as keys and Product Information as Value
         * Available only if IsLoaded (LoadListingInformation has been called and Listing Information retrieved  
         */
        public Dictionary<string,ProductTemplate> Products  { get { return products;}}
        /// <summary>
        /// Never filled in this build, so Products stays an empty dictionary and is never null.
        /// </summary>
        private Dictionary<string, ProductTemplate> products = new Dictionary<string, ProductTemplate>(); //Listing of all products along with extended data
        /**
         * Returns true of Purchase is in progress i.e Purchase() or TrialToFullLicence() has been already called and still in progress
         * Returns false if purchase is not in progress or just completed purchase. 
         */
        public bool IsPurchaseInProgress {get;private set;}

	    /**
	     * Is the Debug mode enabled or not. 
	     * Only Available when your Application Package is Signed by Microsoft as this feature is primarily for developers during testing and development phase
	     */
	    public bool IsDebug { 
	        get
	        {
	            // Always false here; the setter discards its value, so assigning true has no
	            // effect.
	            return false;
	        }
	        set
	        {
	        }
	    }
	    
        #region App_Propertys
        /**
         * Gets the Guid ID of the App
         * Empty Guid if not App is not initialized
         * Empty Guid if not Selected in Store Settings
         */
        public Guid AppID
	    {
            get
            {
                // Every app property in this build returns a fixed default regardless of store
                // state or the simulator flag.
                return Guid.Empty;
            }
	    }
        /**
         * Gets the URI for the App for linking the app to a purchase site
         * null if not App is not initialized
         * null if not Selected in Store Settings
         */
	    public Uri AppLinkUri
	    {
	        get
	        {
	            return null;
	        }
	    }
        /**
         * Gets the Time the app is set to expire in case of a trial version
         * MinValue if the app is not a Trial or If App is not initialized
         * MinValue if not Selected in Store Settings
         */
        public DateTimeOffset AppExpirationDate
	    {
	        get
	        {
	            // MinValue stands for "no expiry known"; callers comparing against now should
	            // treat it as absent rather than long past.
	            return DateTimeOffset.MinValue;
	        }
	    }
        /**
         * Gets the current license status of the app
         * Returns true if the App has an Active License
         * return false if license status is not known. Do not use this parameter if you want to check if the app has a valid license. Use LoadListingInformation to get the listing information and use the IsActive property to check info about the product or app
         */
        public bool IsAppActive
	    {
	        get
	        {
	            // Always false here, so code gating features on this reads every app as
	            // unlicensed.
	            return false;
	        }
	    }
        /**
         * Gets a flag to determine wether the current app is a trail version or Full Version
         * true if Trial
         * False if Full or not fully populated
         */
        public bool IsAppTrial
	    {
	        get
	        {
	            return false;
	        }
	    }
        #endregion
        #region Delegate_n_Events

        public delegate void OnLoadCompleteDelegate(LoadCompleteTemplate loadComplete);
        /// <summary>
        /// Erroring obsolete event; nothing raises it, and it shares the delegate type with
        /// OnLoadCompleteEvent.
        /// </summary>
        [Obsolete("Use OnLoadCompleteEvent . Renamed from v1.0.0",true)]
        public event OnLoadCompleteDelegate OnInitCompleteEvent;
        //Init Complete event is fired only when LoadListingInformation without a Call-Back is called and get complete. 
        /***
         * @event You can register to this event to get the callback when the LoadListingInformation has been successfully completed and there is no error*/
        public event OnLoadCompleteDelegate OnLoadCompleteEvent;
        /***
        * @event You can register to this event to get the callback when there is any purchase completed. Trial -> Licence upgrade process and purchase OR a Consumable Fulfill and Card Upgrade initated through another process like devices settings.
        */
        public delegate void OnPurchaseCompleteDelegate(PurchaseTemplate purchaseComplete);
        /// <summary>
        /// Declared but never raised in this build, so subscribers receive no callbacks.
        /// </summary>
        public event OnPurchaseCompleteDelegate OnPurchaseCompleteEvent;
        //Event fired when there is a change in the licences of the apps
        /***
         * @event You can register to this event to when your App's or  Product's License Information changes. 
         */
        public delegate void LicenceChangeDel();
        public event LicenceChangeDel OnLicenceChangeEvent;
        #endregion
        #region Constructor_n_Destructor

        /// <summary>
        /// Private so that the Instance getter is the only way to build one.
        /// </summary>
        private IAPCrossMetro(bool isSimulator)
        {
            this.isSimulator = isSimulator;
            // The message always reports the version constant and the simulator flag chosen at
            // creation.
            Logger.Log(String.Format("IAPCross Metro Editor Initialized. Version : {0} , Simulator: {1}",Version,isSimulator));
        }
        
        public void Dispose()
        {
            // There is no finalizer or held resource, so this call and Dispose itself change
            // nothing observable.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region LoadListingInformation

        /**
         * Function to initialize the plugin to get necessary values for all the products of the app
         * This function is optional but is recommended to be called before doing any app function
         * You can get the Load Fail and Complete events here
         * Load Complete gives you information on products connected to the App through the Product Template Values and All purchase related functions available in this plugin calls this function internally if necessary
         * @callBack Call Back to your function Signing LoadComplete information when done
         */
        public void LoadListingInformation(Action<LoadCompleteTemplate> callBack = null)
        {
        }

        /// <summary>
        /// Error-level obsolete; it only forwards to LoadListingInformation, which does nothing
        /// here, so the callback is never invoked.
        /// </summary>
        [Obsolete("This function is obsolete. Please Use LoadListingInformation , LoadListingInformationByKeywords or LoadListingInformationByProductIds", true)]
        public void Init(Action<LoadCompleteTemplate> callBack = null)
        {
            LoadListingInformation(callBack);
        }
        #endregion

        #region Purchase_Functions
        /**
         * Function to Purchase a particular product
         * If Its a Trial App , Then it will treat it as App Purchase and Purchase Information will have Full Product Id
         * For Further information on Purchase Process and return Values , See PurchaseTemplate
         *
         */
        public void Purchase(string productId, Action<PurchaseTemplate> callBack)
        {
        }

        /**
         * Function to get Existing receipt for a product 
         * For Further information on Purchase Process and return Values , See PurchaseTemplate
         * Use the IsSuccess property to determine if receipt is successfully fetched
         * Use the Reciept Value for further parsing
         */
        public void GetProductReceipt(string productId, Action<PurchaseTemplate> callBack)
        {

        }
        /**
         * @callBack Call Back to your function Signing LoadComplete when done
         */
        public void GetAppReceipt(Action<PurchaseTemplate> callBack=null)
        {

        }

        /**
         * Function to check if a Licence 
         * Returns True false if product is not Yet initialized. Initialize Listing Information to get Correct Result
         * Returns false if the license is not active
         * Return false if there's an error 
         */
        public bool IsProductLicenceActive(string productId)
        {
            // Returns false for any id, including null or unknown ids, without looking at
            // Products.
            return false;
        }

        /**
         * Function with which you can upgrade a App Trial Version License to a Full Version License
         * Its similar to  Purchase() , but the difference is that Purchase() will return the product id of the app , while this function will return the Full version Product ID 
         */
        public void TrialToFullLicence(Action<PurchaseTemplate> callBack) // :( Microsoft has not provided the correct param here ( Product ID )
        {
        }

        /**
         * Function to get details from Data given from the server on the queried product . This is necessary to use extended functionalities of the Plugin like Purchase , Check License
         * Returns null if product is not found in the database 
         * Check with Initialized Flag to see if call is success or warning if product is not found
         */
        public ProductTemplate GetProductByProductId(string productId)
        {
            // Null for every id, so callers must handle a missing product even after loading.
            return null;
        }
        #endregion

        #region Simulator
        /**
         * Check if simulator is ready to tet In-App purchase and  Trial purchase
         * Simulator xml file must be set in current working directory 
         */
        public bool IsSimulatorReady { get; private set; }
        #endregion

        #region Consumable_Methods
        /*
         Use Delegate 
         Load all the unfilfilled consumable items
         */
        public void GetUnfulfilledConsumables(Action<List<UnfulfilledConsumableTemplate>> callBack)
        {
        }

        /*
         Reports to the Windows Store that the app has granted entitlements for a certain consumable. This means that the count of offers decreases with 1.
         In case that after reporting the fulfillment the count of offers as reported by QueryUnfulfilledConsumables() is still   greater than 0, the application can call back this method with a
         different transaction id. 
         */
        public void ReportConsumableFulfillment(string productId, Guid transactionId, Action<FulfillmentResults> callBack = null)
        { 
        }
	    #endregion

        #region WindowsPhoneSpecific
        /// <summary>
        /// The 'Offer ID' is a string value representing a promotional offer created in Dev Center. This offer could be associated with a sale or other type of promotion.
        /// This method will store the 'Offer ID' in association with the purchase request for the product specified by 'Product ID'. 
        /// Once the purchase has completed, if the 'Product ID' matches the one provide by the purchase request, the 'Offer ID' can then be extracted from the XML receipt.
        /// The 'Offer ID' value will only be available to the app by parsing the receipt.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="offerId"></param>        
        /// <param name="callBack"></param>        
        public void Purchase(string productId,string offerId, ProductPurchaseDisplayPropertiesTemplate displayProperties, Action<PurchaseTemplate> callBack)
        {
        }
        #endregion

    }
}
