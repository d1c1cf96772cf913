/*
 * Plain data holders for a signed payload: a header of identifiers and sizes, a size-tagged byte
 * buffer, a signature list that wraps one such buffer, and an add-key payload built from one
 * header, one signature list and two buffers. No member here serializes, validates or computes
 * anything, so callers must keep sizes and counts consistent with the data they describe. Each
 * setter stores the incoming value only when it differs, which is the same as a plain assignment
 * because nothing else happens on change. Only the header's Clone yields an independent copy; the
 * other Clone methods copy references, so a clone shares buffers and nested objects with its
 * source.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CCTK.DataClasses
{
    /// <summary>
    /// Holds the header fields as separate values; there is no byte layout or field order defined
    /// in this class.
    /// </summary>
    class Torritix_ABI_Payload_header
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a new header can be read without a null
        /// check.
        /// </summary>
        private string _StructId = string.Empty;

        private ushort _Version;

        private ulong _MessageSize;

        private uint _SignatureAlgorithmId;

        private uint _HashAlgorithmId;

        private ushort _CommandTag;

        private uint _TargetId;

        private uint _RequestorId;

        public string StructId
        {
            get
            {
                return this._StructId;
            }
            set
            {
                // The inequality check only skips a redundant store; the result is the same as
                // assigning directly.
                if (this._StructId != value)
                {
                    this._StructId = value;
                }
            }
        }

        public ushort Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                if (this._Version != value)
                {
                    this._Version = value;
                }
            }
        }

        public ulong MessageSize
        {
            get
            {
                return this._MessageSize;
            }
            set
            {
                if (this._MessageSize != value)
                {
                    this._MessageSize = value;
                }
            }
        }

        public uint SignatureAlgorithmId
        {
            get
            {
                return this._SignatureAlgorithmId;
            }
            set
            {
                if (this._SignatureAlgorithmId != value)
                {
                    this._SignatureAlgorithmId = value;
                }
            }
        }

        public uint HashAlgorithmId
        {
            get
            {
                return this._HashAlgorithmId;
            }
            set
            {
                if (this._HashAlgorithmId != value)
                {
                    this._HashAlgorithmId = value;
                }
            }
        }

        public ushort CommandTag
        {
            get
            {
                return this._CommandTag;
            }
            set
            {
                if (this._CommandTag != value)
                {
                    this._CommandTag = value;
                }
            }
        }

        public uint TargetId
        {
            get
            {
                return this._TargetId;
            }
            set
            {
                if (this._TargetId != value)
                {
                    this._TargetId = value;
                }
            }
        }

        public uint RequestorId
        {
            get
            {
                return this._RequestorId;
            }
            set
            {
                if (this._RequestorId != value)
                {
                    this._RequestorId = value;
                }
            }
        }

        /// <summary>
        /// Copies every field through the setters, and all of them are value types or an immutable
        /// string, so changing a field on the clone never alters the source header.
        /// </summary>
        public Torritix_ABI_Payload_header Clone()
        {
            Torritix_ABI_Payload_header torritix_ABI_Payload_header = new Torritix_ABI_Payload_header();
            torritix_ABI_Payload_header.StructId = this.StructId;
            torritix_ABI_Payload_header.Version = this.Version;
            torritix_ABI_Payload_header.MessageSize = this.MessageSize;
            torritix_ABI_Payload_header.SignatureAlgorithmId = this.SignatureAlgorithmId;
            torritix_ABI_Payload_header.HashAlgorithmId = this.HashAlgorithmId;
            torritix_ABI_Payload_header.CommandTag = this.CommandTag;
            torritix_ABI_Payload_header.TargetId = this.TargetId;
            torritix_ABI_Payload_header.RequestorId = this.RequestorId;
            return torritix_ABI_Payload_header;
        }
    }

    /// <summary>
    /// Size and Data are stored independently: assigning Data does not update Size, and nothing
    /// checks that Size equals Data.Length.
    /// </summary>
    class ABI_Generic_Data
    {
        private uint _Size;

        /// <summary>
        /// A new instance holds a one-byte array, so Data is not null until a caller assigns null.
        /// </summary>
        private byte[] _Data = new byte[1];

        public uint Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                if (this._Size != value)
                {
                    this._Size = value;
                }
            }
        }

        public byte[] Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                // This compares array references, not contents, so assigning a different array
                // with equal bytes still replaces the stored reference.
                if (this._Data != value)
                {
                    this._Data = value;
                }
            }
        }

        /// <summary>
        /// The clone receives the same array reference, so writing clone.Data[0] also changes this
        /// instance's Data[0]; only assigning a new array to the clone separates them.
        /// </summary>
        public ABI_Generic_Data Clone()
        {
            ABI_Generic_Data aBI_Generic_Data = new ABI_Generic_Data();
            aBI_Generic_Data.Size = this.Size;
            aBI_Generic_Data.Data = this.Data;
            return aBI_Generic_Data;
        }
    }

    /// <summary>
    /// NumberofSignatures is a stored count, not derived from the Signatures buffer, so it can
    /// disagree with what the buffer holds.
    /// </summary>
    class Torritix_ABI_Signature_List
    {
        private uint _AlgorithmId;

        private uint _NumberofSignatures;

        /// <summary>
        /// Created eagerly so Signatures is never null on a new instance.
        /// </summary>
        private ABI_Generic_Data _Signatures = new ABI_Generic_Data();

        public uint AlgorithmId
        {
            get
            {
                return this._AlgorithmId;
            }
            set
            {
                if (this._AlgorithmId != value)
                {
                    this._AlgorithmId = value;
                }
            }
        }

        public uint NumberofSignatures
        {
            get
            {
                return this._NumberofSignatures;
            }
            set
            {
                if (this._NumberofSignatures != value)
                {
                    this._NumberofSignatures = value;
                }
            }
        }

        public ABI_Generic_Data Signatures
        {
            get
            {
                return this._Signatures;
            }
            set
            {
                if (this._Signatures != value)
                {
                    this._Signatures = value;
                }
            }
        }

        /// <summary>
        /// Shallow copy: the clone and the source share one ABI_Generic_Data object, so changing
        /// clone.Signatures.Size or its bytes shows up in the source too.
        /// </summary>
        public Torritix_ABI_Signature_List Clone()
        {
            Torritix_ABI_Signature_List torritix_ABI_Signature_List = new Torritix_ABI_Signature_List();
            torritix_ABI_Signature_List.AlgorithmId = this.AlgorithmId;
            torritix_ABI_Signature_List.NumberofSignatures = this.NumberofSignatures;
            torritix_ABI_Signature_List.Signatures = this.Signatures;
            return torritix_ABI_Signature_List;
        }
    }

    /// <summary>
    /// Groups a header, a key list and two buffers; AddKeysListSize is a separate stored value that
    /// nothing ties to the size of AddKeysList.
    /// </summary>
    class Torritix_ABI_AddKey_Payload
    {
        /// <summary>
        /// Each nested object is created with its owner, so none of the four object properties
        /// returns null on a new instance.
        /// </summary>
        private Torritix_ABI_Payload_header _Header = new Torritix_ABI_Payload_header();

        private uint _AddKeysListSize;

        private Torritix_ABI_Signature_List _AddKeysList = new Torritix_ABI_Signature_List();

        private ABI_Generic_Data _Certificate = new ABI_Generic_Data();

        private ABI_Generic_Data _Signature = new ABI_Generic_Data();

        public Torritix_ABI_Payload_header Header
        {
            get
            {
                return _Header;
            }
            set
            {
                if (_Header != value)
                {
                    _Header = value;
                }
            }
        }

        public uint AddKeysListSize
        {
            get
            {
                return _AddKeysListSize;
            }
            set
            {
                if (_AddKeysListSize != value)
                {
                    _AddKeysListSize = value;
                }
            }
        }

        public Torritix_ABI_Signature_List AddKeysList
        {
            get
            {
                return _AddKeysList;
            }
            set
            {
                if (_AddKeysList != value)
                {
                    _AddKeysList = value;
                }
            }
        }

        public ABI_Generic_Data Certificate
        {
            get
            {
                return _Certificate;
            }
            set
            {
                if (_Certificate != value)
                {
                    _Certificate = value;
                }
            }
        }

        public ABI_Generic_Data Signature
        {
            get
            {
                return _Signature;
            }
            set
            {
                if (_Signature != value)
                {
                    _Signature = value;
                }
            }
        }

        /// <summary>
        /// Copies object references rather than calling the nested Clone methods; for example,
        /// setting clone.Header.Version to 2 also sets the source's Header.Version to 2. Call Clone
        /// on each nested object when an independent copy is needed.
        /// </summary>
        public Torritix_ABI_AddKey_Payload Clone()
        {
            Torritix_ABI_AddKey_Payload torritix_ABI_AddKey_Payload = new Torritix_ABI_AddKey_Payload();
            torritix_ABI_AddKey_Payload.Header = this.Header;
            torritix_ABI_AddKey_Payload.AddKeysListSize = this.AddKeysListSize;
            torritix_ABI_AddKey_Payload.AddKeysList = this.AddKeysList;
            torritix_ABI_AddKey_Payload.Certificate = this.Certificate;
            torritix_ABI_AddKey_Payload.Signature = this.Signature;
            return torritix_ABI_AddKey_Payload;
        }
    }
}
