namespace jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.example/")]
    public enum FileType {
        
        /// <remarks/>
        MSI,
        
        /// <remarks/>
        EXE,
        
        /// <remarks/>
        CAB,
        
        /// <remarks/>
        LHA,
        
        /// <remarks/>
        BIN,
        
        /// <remarks/>
        WEB,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.example/")]
    public enum PlatformID {
        
        /// <remarks/>
        Win32S,
        
        /// <remarks/>
        Win32Windows,
        
        /// <remarks/>
        Win32NT,
        
        /// <remarks/>
        WinCE,
        
        /// <remarks/>
        Unix,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lordario.example/")]
    [System.FlagsAttribute()]
    public enum EnumProductType {
        
        /// <remarks/>
        HadoNet = 1,
        
        /// <remarks/>
        HadoMoji = 2,
        
        /// <remarks/>
        SeizaiNet = 4,
        
        /// <remarks/>
        SeizaiMoji = 8,
        
        /// <remarks/>
        JoushouNet = 16,
        
        /// <remarks/>
        JoushouMoji = 32,
        
        /// <remarks/>
        DratanorNet = 64,
        
        /// <remarks/>
        DratanorMoji = 128,
        
        /// <remarks/>
        ShihyoNet = 256,
        
        /// <remarks/>
        ShihyoMoji = 512,
        
        /// <remarks/>
        Takarakabu = 1024,
        
        /// <remarks/>
        KyutoInet = 2048,
        
        /// <remarks/>
        KyutoNet = 4096,
        
        /// <remarks/>
        KyutoMoji = 8192,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetUpdateInfoCompletedEventHandler(object sender, GetUpdateInfoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetUpdateInfo1CompletedEventHandler(object sender, GetUpdateInfo1CompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetUpdateInfo2CompletedEventHandler(object sender, GetUpdateInfo2CompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetUpdateInfo3CompletedEventHandler(object sender, GetUpdateInfo3CompletedEventArgs e);

}
