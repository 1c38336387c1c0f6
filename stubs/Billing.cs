// Stand-in for the in-app purchase plugin; billing is not rebuilt: every purchase answers unpaid
// unless a test has switched testAnswersPaid on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brarozo.InAppPurchase {
    public class Purchase {
        public string id;
        public string formattedPrice;
        public bool consumable;
        internal PurchaseController controller;

        public void Buy() {
            controller.Answer(this);
        }
    }

    public class PurchaseController : MonoBehaviour {
        // Only a test's own call may set this; no start option or setting does.
        public static bool testAnswersPaid;

        public List<Purchase> products = new List<Purchase>();
        public List<string> paid = new List<string>();
        public event Action ProductsLoaded;
        public event Action<Purchase> PurchaseSucceeded;
        public event Action<Purchase> PurchaseFailed;

        void Start() {
            foreach (var p in products) p.controller = this;
            Debug.Log("Billing: products loaded");
            ProductsLoaded?.Invoke();
        }

        public Purchase GetPurchaseByID(string id) {
            foreach (var p in products) {
                if (p.id == id) {
                    p.controller = this;
                    return p;
                }
            }
            return null;
        }

        internal void Answer(Purchase p) {
            if (testAnswersPaid) {
                if (!paid.Contains(p.id)) paid.Add(p.id);
                Debug.Log("Billing: " + p.id + " paid");
                PurchaseSucceeded?.Invoke(p);
            } else {
                Debug.Log("Billing: " + p.id + " not paid");
                PurchaseFailed?.Invoke(p);
            }
        }

        // A store restores only what stays bought, not a consumable.
        public void RestoreCompletedTransactions() {
            foreach (var p in products) {
                if (paid.Contains(p.id) && !p.consumable) {
                    Debug.Log("Billing: " + p.id + " restored");
                    PurchaseSucceeded?.Invoke(p);
                }
            }
        }
    }
}
