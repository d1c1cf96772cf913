/*
 * Holds the descriptive and secret fields of one certificate or key entry as plain strings, along
 * with the lists of key types and provisioning operations it can choose from, its position and
 * whether its private key is selected. Every property is a simple get/set over a backing field
 * with no notification or validation, so callers fill an instance field by field. Clone builds a
 * second instance from most of these fields, so its scalar values can be edited without touching
 * the original, though the two share the key type list.
 */
using System.Collections.Generic;

namespace CCTK.DataClasses
{
    public class ABI_Keys
    {
        /// <summary>
        /// String fields start empty rather than null, so readers can call string members on them
        /// without a null check until a caller assigns null explicitly.
        /// </summary>
        private string _certificatepath = string.Empty;
        private string _thumbprint = string.Empty;
        private string _keyType = string.Empty;
        private string _provOperation = string.Empty;
        private string _certificate = string.Empty;
        private string _privatekey = string.Empty;
        private string _privatekeypass = string.Empty;
        private string _issuerName = string.Empty;
        private string _validFrom = string.Empty;
        private string _validTill = string.Empty;
        private string _version = string.Empty;
        private string _subject = string.Empty;
        private string _signalgo = string.Empty;
        private string _certtooltip = string.Empty;
        private bool _isPrivateKeySelected = false;
        /// <summary>
        /// -1 means the entry has no position yet; any value assigned is stored unchanged.
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Both lists start empty, not null, and the getters hand out these same instances, so
        /// adding to what a getter returns changes this object.
        /// </summary>
        private List<string> _keytypes = new List<string>();
        private List<string> _provOperations = new List<string>();
        public string certtooltip
        {
            get { return _certtooltip; }
            set
            {
                // The comparison only skips a redundant assignment; with no change event raised,
                // storing the same value would have the same effect.
                if (_certtooltip != value)
                {
                    _certtooltip = value;
                }
            }
        }
        public int index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                }
            }
        }
        public string thumbprint
        {
            get { return _thumbprint; }
            set
            {
                if (_thumbprint != value)
                {
                    _thumbprint = value;
                }
            }
        }

        public string certificatepath
        {
            get { return _certificatepath; }
            set
            {
                if (_certificatepath != value)
                {
                    _certificatepath = value;
                }
            }
        }
        public string keyType
        {
            get { return _keyType; }
            set
            {
                if (_keyType != value)
                {
                    _keyType = value;
                }
            }
        }
        public List<string> keytypes
        {
            get { return _keytypes; }
            set
            {
                // For lists the != test compares references, so assigning a different list with
                // equal contents still replaces the stored one.
                if (_keytypes != value)
                {
                    _keytypes = value;
                }
            }
        }
        public List<string> provOperations
        {
            get { return _provOperations; }
            set
            {
                if (_provOperations != value)
                {
                    _provOperations = value;
                }
            }
        }
        public string version
        {
            get
            {
                return _version;
            }
            set
            {
                if (_version != value)
                {
                    _version = value;
                }
            }
        }
        public string subject
        {
            get
            {
                return _subject;
            }
            set
            {
                if (_subject != value)
                {
                    _subject = value;
                }
            }
        }
        public string signalgo
        {
            get
            {
                return _signalgo;
            }
            set
            {
                if (_signalgo != value)
                {
                    _signalgo = value;
                }
            }
        }
        public string provOperation
        {
            get { return _provOperation; }
            set
            {
                if (_provOperation != value)
                {
                    _provOperation = value;
                }
            }
        }
        /// <summary>
        /// Held as an ordinary string, like privatekeypass, so it stays readable through this
        /// object for as long as the instance is reachable.
        /// </summary>
        public string privatekey
        {
            get { return _privatekey; }
            set
            {
                if (_privatekey != value)
                {
                    _privatekey = value;
                }
            }
        }
        public string certificate
        {
            get { return _certificate; }
            set
            {
                if (_certificate != value)
                {
                    _certificate = value;
                }
            }
        }
        public string privatekeypass
        {
            get { return _privatekeypass; }
            set
            {
                if (_privatekeypass != value)
                {
                    _privatekeypass = value;
                }
            }
        }
        public string issuerName
        {
            get { return _issuerName; }
            set
            {
                if (_issuerName != value)
                {
                    _issuerName = value;
                }
            }
        }
        public string validFrom
        {
            get { return _validFrom; }
            set
            {
                if (_validFrom != value)
                {
                    _validFrom = value;
                }
            }
        }
        public string validTill
        {
            get { return _validTill; }
            set
            {
                if (_validTill != value)
                {
                    _validTill = value;
                }
            }
        }
        public bool isPrivateKeySelected
        {
            get { return _isPrivateKeySelected; }
            set
            {
                if (_isPrivateKeySelected != value)
                {
                    _isPrivateKeySelected = value;
                }
            }
        }
        /// <summary>
        /// Copies thumbprint, key type, operation, key, certificate, password, issuer, validity
        /// dates, key type list, index and selection flag; certificatepath, version, subject,
        /// signalgo, certtooltip and provOperations are not copied and stay at their defaults
        /// (empty strings, empty list) in the clone.
        /// </summary>
        public ABI_Keys Clone()
        {
            ABI_Keys clone = new ABI_Keys();
            clone.thumbprint = this.thumbprint;
            clone.keyType = this.keyType;
            clone.provOperation = this.provOperation;
            clone.privatekey = this.privatekey;
            clone.certificate = this.certificate;
            clone.privatekeypass = this.privatekeypass;
            clone.issuerName = this.issuerName;
            clone.validFrom = this.validFrom;
            clone.validTill = this.validTill;
            // Only the list reference is copied, so clone and original share one key type list and
            // an Add on either shows up in both.
            clone.keytypes = this.keytypes;
            clone.index = this.index;
            clone.isPrivateKeySelected = this.isPrivateKeySelected;
            return clone;
        }
    }
}
