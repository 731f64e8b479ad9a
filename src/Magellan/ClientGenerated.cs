namespace GARRALIN.DataInsight.Database.Edx.Magellan {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://MagellanAPI/")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service() {
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://MagellanAPI/SetContext", RequestNamespace="http://MagellanAPI/", ResponseNamespace="http://MagellanAPI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ExceptionInformation SetContext(string login, string password, string application, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string defaultBank, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<MnemonicPreference> mnemonicPreference) {
            object[] results = this.Invoke("SetContext", new object[] {
                        login,
                        password,
                        application,
                        defaultBank,
                        mnemonicPreference});
            return ((ExceptionInformation)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://MagellanAPI/GetContext", RequestNamespace="http://MagellanAPI/", ResponseNamespace="http://MagellanAPI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetContext(string login, string password, string application, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out System.Nullable<MnemonicPreference> defaultPref, out ExceptionInformation exceptionInformation) {
            object[] results = this.Invoke("GetContext", new object[] {
                        login,
                        password,
                        application});
            defaultPref = ((System.Nullable<MnemonicPreference>)(results[0]));
            exceptionInformation = ((ExceptionInformation)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://MagellanAPI/Refresh", RequestNamespace="http://MagellanAPI/", ResponseNamespace="http://MagellanAPI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IgiRefreshResult[] Refresh(string login, string password, string application, IgiSeriesIdForRefresh[] seriesIds, bool attributesOnly, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, out ExceptionInformation exceptionInformation) {
            object[] results = this.Invoke("Refresh", new object[] {
                        login,
                        password,
                        application,
                        seriesIds,
                        attributesOnly,
                        startDate,
                        endDate});
            exceptionInformation = ((ExceptionInformation)(results[1]));
            return ((IgiRefreshResult[])(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class ExceptionInformation {
        
        public string Message { get; set; }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IgiSeriesIdForRefresh))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiSeriesId {
        
        public string Bank { get; set; }
        
        public string Mnemonic { get; set; }
        
        public string Version { get; set; }
        
        public string SeriesType { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiSeriesIdForRefresh : IgiSeriesId {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SyncTime { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiRefreshResult {
        
        public SeriesStatus Status { get; set; }
        
        public IgiSeriesHeader Series { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SyncTime { get; set; }
        
        public IgiObservations Observations { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiSeriesHeader {
        
        public IgiSeriesId SeriesId { get; set; }
        
        public IgiSeriesAttributes Attributes { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiSeriesAttributes {
        
        public System.DateTime LastUpdate { get; set; }
        
        public string Frequency { get; set; }
        
        public System.DateTime StartDate { get; set; }
        
        public System.DateTime EndDate { get; set; }
        
        public int Conversion { get; set; }
        
        public int Distribution { get; set; }
        
        public string ShortLabel { get; set; }
        
        public string[] SourceList { get; set; }
        
        public string Unit { get; set; }
        
        public string Scale { get; set; }
        
        public string LongLabel { get; set; }
        
        public string ExplorerLabel { get; set; }
        
        public string[] BankList { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public partial class IgiObservations {
        
        public double[] Vector { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public enum MnemonicPreference {
        
        WEFAMnemonic,
        
        DRIMnemonic,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public enum SeriesStatus {
        
        Ok,
        
        Unsubscribed,
        
        NotExists,
        
        Ambiguous,
        
        UpToDate,
        
        InvalidMnemonic,
        
        InvalidSeriesType,
        
        InvalidBank,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://MagellanAPI/")]
    public enum SearchResultStatus {
        
        Ok,
        
        EmptyResult,
        
        ResultExeedsUserLimit,
        
        ResultExeedsServerLimit,
        
        ResultExeedsCountLimit,
        
        ExpressionTooComplex,
        
        InvalidSearch,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void TestCompletedEventHandler(object sender, TestCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SetContextCompletedEventHandler(object sender, SetContextCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetContextCompletedEventHandler(object sender, GetContextCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetBanksCompletedEventHandler(object sender, GetBanksCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RefreshCompletedEventHandler(object sender, RefreshCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SearchCompletedEventHandler(object sender, SearchCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class TestCompletedEventArgs {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class SetContextCompletedEventArgs {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class GetContextCompletedEventArgs {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class GetBanksCompletedEventArgs {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class RefreshCompletedEventArgs {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class SearchCompletedEventArgs {
    }
}
