/*
 * Connects the Android in-app purchase plugin to the game's billing server. Setup registers the
 * store event handlers, loads the store with every SKU, then signs in to the server through a
 * chain of access-token, recovery and new-account requests. Billing counts as usable only after
 * both store product retrieval and token issue succeed. A purchase first asks the server for a
 * developer payload and then starts the store purchase. Finished unlock and gold-package purchases
 * are broadcast through Messenger; other products are consumed, verified by the server, then
 * broadcast.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using UnityEngine;

    public class InAppBilling {
        private const string GoogleIABPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        /// <summary>
        /// Null until Setup runs. is_initialized reports its null check, and it is sent with the
        /// recovery and new-account requests during sign-in.
        /// </summary>
        private string _google_play_id;

        /// <summary>
        /// Set only in OnRetriveProductsFinised when product retrieval succeeds, and never reset to
        /// false in this class.
        /// </summary>
        private bool _is_init_google_inapp_billing = false;
        /// <summary>
        /// Holds the result of the latest access-token request in the sign-in chain; a failed token
        /// request after recovery or account creation sets it back to false.
        /// </summary>
        private bool _is_init_local_check_bill = false;

        /// <summary>
        /// SKUs paired by index with all_skus_id, so entry i here belongs to entry i there. Both
        /// arrays must keep the same length (19) and order, and an insertion in one needs the
        /// matching insertion in the other.
        /// </summary>
        private string[] all_skus = new string[] {
            "soccerking_product_1",
            "soccerking_product_2",
            "soccerking_product_3",
            "soccerking_product_4",
            "soccerking_product_half_1",
            "soccerking_product_half_2",
            "soccerking_product_half_3",
            "soccerking_product_half_4",
            "soccerking_gold_package_a",
            "soccerking_gold_package_b",
            "soccerking_gold_package_c",
	 		"soccerking_gold_package_d",
	        "soccerking_cosume_product_1",
	        "soccerking_cosume_product_2",
	        "soccerking_cosume_product_3",
	        "soccerking_cosume_product_4",
	        "soccerking_cosume_product_5",
	        "soccerking_cosume_product_6",
	        "soccerking_cosume_product_7"
        };

        private InAppProduct[] all_skus_id = new InAppProduct[] { 
            InAppProduct.PRODUCT_1,
            InAppProduct.PRODUCT_2,
            InAppProduct.PRODUCT_3,
            InAppProduct.PRODUCT_4,
            InAppProduct.PRODUCT_HALF_1,
            InAppProduct.PRODUCT_HALF_2,
            InAppProduct.PRODUCT_HALF_3,
            InAppProduct.PRODUCT_HALF_4,
            InAppProduct.GOLD_PACKAGE_A,
            InAppProduct.GOLD_PACKAGE_B,
            InAppProduct.GOLD_PACKAGE_C,
	    	InAppProduct.GOLD_PACKAGE_D,
    		InAppProduct.CONSUME_PRODUCT_1,
    		InAppProduct.CONSUME_PRODUCT_2,
    		InAppProduct.CONSUME_PRODUCT_3,
    		InAppProduct.CONSUME_PRODUCT_4,
    		InAppProduct.CONSUME_PRODUCT_5,
    		InAppProduct.CONSUME_PRODUCT_6,
    		InAppProduct.CONSUME_PRODUCT_7
        };

        public InAppBilling() {
        }

        public string google_play_id {
            get {
                return _google_play_id;
            }
        }

        /// <summary>
        /// True only when Setup has stored an id, the store has returned product details, and the
        /// server has issued a token. Right after Setup it stays false until both asynchronous
        /// callbacks succeed.
        /// </summary>
        public bool is_enable {
            get {
                if (_google_play_id == null) {
                    return false;
                }
                return _is_init_google_inapp_billing && _is_init_local_check_bill;
            }
        }

        public bool is_initialized {
            get {
                return _google_play_id != null;
            }
        }

        /// <summary>
        /// Each call subscribes the three handlers again, so calling Setup twice makes every store
        /// event reach these handlers twice.
        /// </summary>
        public void Setup(string google_play_id) {
            // 이벤트 초기화..
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

            //Adding all our in-app puchasess to the inventory;
            foreach (string sku in all_skus) {
                AndroidInAppPurchaseManager.instance.addProduct(sku);
            }

            AndroidInAppPurchaseManager.instance.loadStore(GoogleIABPublicKey);

            // Stored before LoginToInAppServer, which reads it when it falls back to account
            // recovery or creation.
            _google_play_id = google_play_id;

            // 서버 로그인
            LoginToInAppServer();
        }

        /// <summary>
        /// Runs asynchronously, and each step creates a new GameObject carrying one request
        /// component. With a saved auth file it first tries to issue a token. Otherwise, or if that
        /// fails, it tries recovery and then account creation. Each successful recovery or creation
        /// is followed by a token request whose result sets _is_init_local_check_bill. A failed
        /// account creation ends the chain with the flag unchanged.
        /// </summary>
        public void LoginToInAppServer() {
            PacketIssueAccessToken.ResponseCallback on_access_token_issued = (is_success, dic) => {
                if (is_success == true) {
                    _is_init_local_check_bill = true;
                } else {
                    _is_init_local_check_bill = false;
                }
            };

            PacketNewAccount.ResponseCallback on_new_account_created = (is_success, dic) => {
                if (is_success == true) {
                    GameObject go = new GameObject();
                    PacketIssueAccessToken pm = go.AddComponent<PacketIssueAccessToken>();
                    pm.Send(on_access_token_issued);
                }
            };

            // A successful recovery goes straight to a new token; a failed recovery falls back to
            // creating an account for the same Google Play id.
            PacketRecoveryAccount.ResponseCallback on_account_recovered = (is_success, dic) => {
                if (is_success == true) {
                    GameObject go = new GameObject();
                    PacketIssueAccessToken pm = go.AddComponent<PacketIssueAccessToken>();
                    pm.Send(on_access_token_issued);
                } else {
                    GameObject go = new GameObject();
                    PacketNewAccount pm = go.AddComponent<PacketNewAccount>();
                    pm.Send(_google_play_id, on_new_account_created);
                }
            };

            if (HasValidAuthJson()) {
                // Unlike on_access_token_issued, a failure here does not clear the flag but starts
                // account recovery.
                PacketIssueAccessToken.ResponseCallback on_saved_auth_checked = (is_success, dic) => {
                    if (is_success == true) {
                        _is_init_local_check_bill = true;
                    } else {
                        GameObject go = new GameObject();
                        PacketRecoveryAccount pm = go.AddComponent<PacketRecoveryAccount>();
                        pm.Send(_google_play_id, on_account_recovered);
                    }
                };

                // client id, secret 가 유효한가?
                GameObject go = new GameObject();
                PacketIssueAccessToken pm = go.AddComponent<PacketIssueAccessToken>();
                pm.Send(on_saved_auth_checked);
            } else {
                GameObject go = new GameObject();
                PacketRecoveryAccount pm = go.AddComponent<PacketRecoveryAccount>();
                pm.Send(_google_play_id, on_account_recovered);
            }
        }

        // ClientID, Key 가 유효한가?
        private bool HasValidAuthJson() {
            // Only checks that the file exists. PacketIssueAccessToken reads its contents later
            // and reports unreadable content as failure, which leads on to recovery.
            string _auth_file = Application.persistentDataPath + "/auth.json.txt";
            if (System.IO.File.Exists(_auth_file)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search that returns the SKU at the same index. For example GOLD_PACKAGE_A is at
        /// index 8, so the ninth SKU is returned. Any value not in the table, including Invalid,
        /// yields string.Empty.
        /// </summary>
        public string GetProduct(InAppProduct product_type) {
            for (int i = 0; i < all_skus_id.Length; ++i) {
                if (all_skus_id[i] == product_type) {
                    return all_skus[i];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Exact, case-sensitive string match; an unknown SKU returns InAppProduct.Invalid.
        /// </summary>
        public InAppProduct GetProductId(string product_name) {
            for (int i = 0; i < all_skus.Length; ++i) {
                if (all_skus[i] == product_name) {
                    return all_skus_id[i];
                }
            }
            return InAppProduct.Invalid;
        }

        public List<InAppProduct> GetAllProductId() {
            List<InAppProduct> output = new List<InAppProduct>();
            for (int i = 0; i < all_skus_id.Length; ++i) {
                output.Add(all_skus_id[i]);
            }
            return output;
        }

        public GoogleProductTemplate GetProductDetail(InAppProduct product_type) {
            string product_id = GetProduct(product_type);
            return AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(product_id);
        }

        /// <summary>
        /// The store purchase starts only if the server request succeeds with a non-empty developer
        /// payload; otherwise nothing is bought.
        /// </summary>
        public void BuyProduct(InAppProduct product_type) {
            string product_id = GetProduct(product_type);

            // The try covers only creating and starting the request, because the response arrives
            // later in a coroutine. An exception caught here re-runs sign-in so a fresh access
            // token can be issued.
            try {
                GameObject go = new GameObject("PacketBuyGoogleInApp");
                PacketBuyGoogleInApp pm = go.AddComponent<PacketBuyGoogleInApp>();
                pm.Send(product_id, (is_success, developer_payload) => {
                    if (is_success == true && !string.IsNullOrEmpty(developer_payload)) {
                        AndroidInAppPurchaseManager.instance.purchase(product_id, developer_payload);
                    }
                });
            } catch (System.Exception) {
                // Access Token 을 가져오지 못했다. 다시 구매 토큰 가져오라하자.
                LoginToInAppServer();
            }
        }

        ///////// Event Function!!!!!

        private void OnBillingConnected(BillingResult result) {
            // 구매 초기화가 끝나면 결재서버에 초기화 유무를 물을수 있다.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

            // The handler has already unsubscribed itself, so it runs once per subscription. On
            // failure no product details are requested, and is_enable stays false.
            if (result.isSuccess) {
                //Store connection is Successful. Next we loading product and customer purchaising details
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
                AndroidInAppPurchaseManager.instance.retrieveProducDetails();
            }
        }

        /// <summary>
        /// Runs once after product details arrive and also restores what the inventory shows as
        /// owned. Unlock products and gold packages are broadcast with false, where
        /// OnProductPurchased sends true. Every other owned SKU is consumed, which continues in
        /// OnProductConsumed.
        /// </summary>
        private void OnRetriveProductsFinised(BillingResult result) {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

            if (result.isSuccess) {
                _is_init_google_inapp_billing = true;

                for (int i = 0; i < all_skus.Length; ++i) {
                    if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(all_skus[i])) {
                        // 소지하고있는 아이템중 소모품이 들어있다.

                        // 소모품에 대해 Consume!!
                        InAppProduct product_id = GetProductId(all_skus[i]);

                        // Every SKU in all_skus maps back to its own enum value, so Invalid cannot
                        // occur here and the default covers only the CONSUME_PRODUCT entries.
                        switch (product_id) {
                            case InAppProduct.PRODUCT_1:
                            case InAppProduct.PRODUCT_2:
                            case InAppProduct.PRODUCT_3:
                            case InAppProduct.PRODUCT_4:
                            case InAppProduct.PRODUCT_HALF_1:
                            case InAppProduct.PRODUCT_HALF_2:
                            case InAppProduct.PRODUCT_HALF_3:
                            case InAppProduct.PRODUCT_HALF_4:
                                Messenger < InAppProduct, bool>.Broadcast("android_inapp_billing_unlock", product_id, false);
                                break;
                            case InAppProduct.GOLD_PACKAGE_A:
                            case InAppProduct.GOLD_PACKAGE_B:
                            case InAppProduct.GOLD_PACKAGE_C:
                            case InAppProduct.GOLD_PACKAGE_D:
                                Messenger < InAppProduct, bool>.Broadcast("android_inapp_billing_package", product_id, false);
                                break;
                            default:
                                AndroidInAppPurchaseManager.instance.consume(all_skus[i]);
                                break;
                        }
                    }
                }
            }
        }

        private void OnProductPurchased(BillingResult result) {
            // 구글 인앱 상품 구매 끝을 회부 받는다.

            if (result.isSuccess) {
                // 구글 인앱서버에 구매 성공!
                InAppProduct product_id = GetProductId(result.purchase.SKU);
                // Invalid, which comes from an SKU outside all_skus, is dropped before the default
                // branch, so unknown products are never consumed. Unlock products and gold
                // packages are not consumed.
                switch (product_id) {
                    case InAppProduct.Invalid:
                        break;
                    case InAppProduct.PRODUCT_1:
                    case InAppProduct.PRODUCT_2:
                    case InAppProduct.PRODUCT_3:
                    case InAppProduct.PRODUCT_4:
                    case InAppProduct.PRODUCT_HALF_1:
                    case InAppProduct.PRODUCT_HALF_2:
                    case InAppProduct.PRODUCT_HALF_3:
                    case InAppProduct.PRODUCT_HALF_4:
                        Messenger<InAppProduct, bool>.Broadcast("android_inapp_billing_unlock", product_id, true);
                        break;
                    case InAppProduct.GOLD_PACKAGE_A:
                    case InAppProduct.GOLD_PACKAGE_B:
                    case InAppProduct.GOLD_PACKAGE_C:
                    case InAppProduct.GOLD_PACKAGE_D:
                        Messenger<InAppProduct, bool>.Broadcast("android_inapp_billing_package", product_id, true);
                        break;
                    default:
                        // The store's consume event then calls OnProductConsumed, which verifies
                        // the purchase with the server before any reward is broadcast.
                        AndroidInAppPurchaseManager.instance.consume(result.purchase.SKU);
                        // 구글에 컨슘 시켜준다.
                        break;
                }
            }
        }

        /// <summary>
        /// A failed consume is ignored. Only a purchase the server verifies is broadcast, together
        /// with the store result and the product details.
        /// </summary>
        private void OnProductConsumed(BillingResult result) {
            // 구글 인앱서버에 구매 성공!
            if (result.isSuccess) {
                // Consume 이 끝났다면, 우리 손에는이제 실제적인 유료 데이터를 이제 지급해주자.
                new GameObject("PacketVerifyGoogleInApp").AddComponent<PacketVerifyGoogleInApp>().Send(result.purchase, (is_verified, product_id) => {
                    if (is_verified == true) {
                        // The enum comes from the product id the server returns, while the details
                        // are looked up by the SKU in the store's purchase record.
                        InAppProduct iap_product_id = GetProductId(product_id);
                        GoogleProductTemplate google_product = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(result.purchase.SKU);
                        // The eight unlock products are skipped. The default covers every other
                        // value, including gold packages and Invalid when the server returns an
                        // unknown id.
                        switch (iap_product_id) {
                            case InAppProduct.PRODUCT_1:
                            case InAppProduct.PRODUCT_2:
                            case InAppProduct.PRODUCT_3:
                            case InAppProduct.PRODUCT_4:
                            case InAppProduct.PRODUCT_HALF_1:
                            case InAppProduct.PRODUCT_HALF_2:
                            case InAppProduct.PRODUCT_HALF_3:
                            case InAppProduct.PRODUCT_HALF_4:
                                break;
                            default:
                                Messenger<InAppProduct, BillingResult, GoogleProductTemplate>.Broadcast("android_inapp_billing_consume_product", iap_product_id, result, google_product);
                                break;
                        }
                    }
                });
            }
        }
    }
}
