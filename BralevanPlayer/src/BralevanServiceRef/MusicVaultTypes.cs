namespace Bralevan.Player.BralevanServiceRef
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Album
    {
        public string id;
        public string full_name;
        public string short_name;
        public string label;
        public string parent_label;
        public string release_date;
        public string album_code;
        public string catalogue_number;
        public string artist;
        public string category;
        public string album_image_url;
        public string product_copy;
        public string compilation_type;
        public string track_count;
        public string disc_count;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Work
    {
        public string id;
        public string full_name;
        public string short_name;
        public string composer;
        public string composer_short_name;
        public string conductor;
        public string ensemble;
        public string category;
        public string key_signature;
        public string language;
        public string master_type;
        public string notes;
        public string opus;
        public string original_instrument;
        public string period;
        public string playback_type;
        public string solo_performer;
        public string engineer;
        public string producer;
        public string recording_date;
        public string venue;
        public string start_track;
        public string track_count;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Track
    {
        public string id;
        public string album;
        public string work;
        public string full_name;
        public string category;
        public string media_number;
        public string length;
        public string track_number;
        public string track_offset;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class AlbumComplete
    {
        public Album album;
        public Work[] works;
        public Track[] tracks;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class PossibleAlbum
    {
        public Album album;
        public string album_code;
        public string album_name;
        public int album_id;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Rating
    {
        public string id;
        public string object_type;
        public int performance;
        public int sound;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class TrackInfo
    {
        public string album_id;
        public string album_code;
        public string album_title;
        public string album_upc;
        public string artist;
        public string catalog_number;
        public string disc_number;
        public string duration;
        public string file_path;
        public string filename;
        public string[] related_tracks;
        public string track_isrc;
        public string track_number;
        public string track_title;
        public string year;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Artist
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class TrackComplete
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://services.musicvault.example/soapv2/")]
    public partial class Pong
    {
    }
}
