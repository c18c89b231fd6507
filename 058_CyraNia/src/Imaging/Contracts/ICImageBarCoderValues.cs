/*
 * Serializable data contract that carries the inputs of a barcode request (value, header text,
 * type, colours, size, header and footer flags, manufacturer code) together with the encoded image
 * bytes that come back. Each property is a plain get/set over its own private field with no
 * validation, so callers must check values such as empty strings or zero sizes themselves.
 */
using System;
using CyraNia.Shared.ImgBarcodes;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
    /// <summary>
    /// The contract Name and Namespace fix the wire identity apart from the CLR class name, so
    /// changing either breaks existing clients, while renaming the class does not.
    /// </summary>
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageBarCoderValues")]
    public class ICImageBarCoderValues
    {
        private string _BarcodeValue;
        private string _HeaderValue;
        private ICImageBarcodeType _EncodeBarcodeType;
        private Byte[] _EncodedBarcode;
        private Byte[] _EncodedBarcodeConversion;
        private string _EncodeForeColor;
        private string _EncodeBackColor;
        private int _BarcodeWidth;
        private int _BarcodeHeight;
        private bool _ShowFooter;
        private bool _ShowHeader;
        private string _ManufacturerCode;

        [DataMember]
        public string BarcodeValue
        {
            get { return _BarcodeValue; }
            set { _BarcodeValue = value; }
        }
        [DataMember]
        public string HeaderValue
        {
            get { return _HeaderValue; }
            set { _HeaderValue = value; }
        }
        [DataMember]
        public ICImageBarcodeType EncodeBarcodeType
        {
            get { return _EncodeBarcodeType; }
            set { _EncodeBarcodeType = value; }
        }

        /// <summary>
        /// Serialized under the property name EncodedBarcodeResult, not the field name
        /// _EncodedBarcode; the getter returns the stored array reference, so a caller that
        /// modifies it changes this object's bytes.
        /// </summary>
        [DataMember]
        public Byte[] EncodedBarcodeResult
        {
            get { return _EncodedBarcode; }
            set { _EncodedBarcode = value; }
        }
        [DataMember]
        public Byte[] EncodedBarcodeConversion
        {
            get { return _EncodedBarcodeConversion; }
            set { _EncodedBarcodeConversion = value; }
        }

        /// <summary>
        /// Colours travel as strings and are not parsed or checked here.
        /// </summary>
        [DataMember]
        public string EncodeForeColor
        {
            get { return _EncodeForeColor; }
            set { _EncodeForeColor = value; }
        }
        [DataMember]
        public string EncodeBackColor
        {
            get { return _EncodeBackColor; }
            set { _EncodeBackColor = value; }
        }
        /// <summary>
        /// Width and height default to 0 when not set and are not range-checked.
        /// </summary>
        [DataMember]
        public int BarcodeWidth
        {
            get { return _BarcodeWidth; }
            set { _BarcodeWidth = value; }
        }

        [DataMember]
        public int BarcodeHeight
        {
            get { return _BarcodeHeight; }
            set { _BarcodeHeight = value; }
        }
        [DataMember]
        public bool ShowFooter
        {
            get { return _ShowFooter; }
            set { _ShowFooter = value; }
        }

        [DataMember]
        public bool ShowHeader
        {
            get { return _ShowHeader; }
            set { _ShowHeader = value; }
        }
        [DataMember]
        public string ManufacturerCode
        {
            get { return _ManufacturerCode; }
            set { _ManufacturerCode = value; }
        }
    }
}
