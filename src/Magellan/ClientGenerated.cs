namespace GARRALIN.DataInsight.Database.Edx.Magellan {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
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
}
