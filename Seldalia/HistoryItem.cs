/*
 * Pairs one stored cloneable object with the package, key and default text handed to
 * LocalizationManager to build its display name. A Modified flag, set from construction, can be
 * changed by callers.
 */
using System;
using CyneRa;

namespace Seldalia
{
        /// <summary>
        /// element historii
        /// </summary>
        internal class HistoryItem
        {
            private ICloneable fStoredObject;
            private string fPackage = "";
            private string fKey = "";
            private string fDefault = "";
            /// <summary>
            /// Starts true, so every new item counts as modified until a caller sets it false.
            /// </summary>
            private bool fModified = true;

            public HistoryItem(ICloneable StoredObject, string Package, string Key, string Default) {
                fStoredObject = StoredObject;
                fPackage = Package;
                fKey = Key;
                fDefault = Default;
            }

            public string Name {
                get {
                    // Looked up on every read rather than cached in a field.
                    return LocalizationManager.Instance.GetValue(fPackage, fKey, fDefault);
                }
            }

            public ICloneable StoredObject {
                get {
                    // Returns the reference given to the constructor; nothing is cloned here.
                    return fStoredObject;
                }
            }

            public bool Modified {
                get {
                    return fModified;
                }
                set {
                    fModified = value;
                }
            }
        }
}
