namespace Bralevan.Player.BralevanServiceRef
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "MusicVaultBinding", Namespace = "http://services.musicvault.example/soapv2/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PossibleAlbum))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Rating))]
    public partial class MusicVault : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback getAlbumOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumByAlbumCodeOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumsOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumsByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumsByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getBralevanAlbumIDOperationCompleted;
        private System.Threading.SendOrPostCallback getCompleteAlbumOperationCompleted;
        private System.Threading.SendOrPostCallback logBralevanErrorOperationCompleted;
        private System.Threading.SendOrPostCallback ValidateEmailOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistByNameOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistsOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistsByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getArtistsByNameOperationCompleted;
        private System.Threading.SendOrPostCallback getTrackOperationCompleted;
        private System.Threading.SendOrPostCallback getTrackByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getTrackByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getTrackFullBasicOperationCompleted;
        private System.Threading.SendOrPostCallback getTrackFullCompleteOperationCompleted;
        private System.Threading.SendOrPostCallback getAlbumTracksOperationCompleted;
        private System.Threading.SendOrPostCallback getPossibleAlbumsOperationCompleted;
        private System.Threading.SendOrPostCallback getTracksOperationCompleted;
        private System.Threading.SendOrPostCallback getTracksByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getTracksByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getBralevanTrackIDOperationCompleted;
        private System.Threading.SendOrPostCallback getBralevanClassTrackIDOperationCompleted;
        private System.Threading.SendOrPostCallback getWorkOperationCompleted;
        private System.Threading.SendOrPostCallback getWorkByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getWorkByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getWorksOperationCompleted;
        private System.Threading.SendOrPostCallback getWorksByIdOperationCompleted;
        private System.Threading.SendOrPostCallback getWorksByTitleOperationCompleted;
        private System.Threading.SendOrPostCallback getBralevanWorkIDOperationCompleted;
        private System.Threading.SendOrPostCallback acceptUserRatingsOperationCompleted;
        private System.Threading.SendOrPostCallback servicePingOperationCompleted;
        private System.Threading.SendOrPostCallback servicePongOperationCompleted;
        private System.Threading.SendOrPostCallback testStringOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public MusicVault()
        {
            this.Url = global::Bralevan.Player.Properties.Settings.Default.BralevanPlayer_BralevanServiceRef_MusicVault;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get { return base.Url; }
            set
            {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true)
                            && (this.useDefaultCredentialsSetExplicitly == false))
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get { return base.UseDefaultCredentials; }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event getAlbumCompletedEventHandler getAlbumCompleted;
        public event getAlbumByIdCompletedEventHandler getAlbumByIdCompleted;
        public event getAlbumByTitleCompletedEventHandler getAlbumByTitleCompleted;
        public event getAlbumByAlbumCodeCompletedEventHandler getAlbumByAlbumCodeCompleted;
        public event getAlbumsCompletedEventHandler getAlbumsCompleted;
        public event getAlbumsByIdCompletedEventHandler getAlbumsByIdCompleted;
        public event getAlbumsByTitleCompletedEventHandler getAlbumsByTitleCompleted;
        public event getBralevanAlbumIDCompletedEventHandler getBralevanAlbumIDCompleted;
        public event getCompleteAlbumCompletedEventHandler getCompleteAlbumCompleted;
        public event logBralevanErrorCompletedEventHandler logBralevanErrorCompleted;
        public event ValidateEmailCompletedEventHandler ValidateEmailCompleted;
        public event getArtistCompletedEventHandler getArtistCompleted;
        public event getArtistByIdCompletedEventHandler getArtistByIdCompleted;
        public event getArtistByNameCompletedEventHandler getArtistByNameCompleted;
        public event getArtistsCompletedEventHandler getArtistsCompleted;
        public event getArtistsByIdCompletedEventHandler getArtistsByIdCompleted;
        public event getArtistsByNameCompletedEventHandler getArtistsByNameCompleted;
        public event getTrackCompletedEventHandler getTrackCompleted;
        public event getTrackByIdCompletedEventHandler getTrackByIdCompleted;
        public event getTrackByTitleCompletedEventHandler getTrackByTitleCompleted;
        public event getTrackFullBasicCompletedEventHandler getTrackFullBasicCompleted;
        public event getTrackFullCompleteCompletedEventHandler getTrackFullCompleteCompleted;
        public event getAlbumTracksCompletedEventHandler getAlbumTracksCompleted;
        public event getPossibleAlbumsCompletedEventHandler getPossibleAlbumsCompleted;
        public event getTracksCompletedEventHandler getTracksCompleted;
        public event getTracksByIdCompletedEventHandler getTracksByIdCompleted;
        public event getTracksByTitleCompletedEventHandler getTracksByTitleCompleted;
        public event getBralevanTrackIDCompletedEventHandler getBralevanTrackIDCompleted;
        public event getBralevanClassTrackIDCompletedEventHandler getBralevanClassTrackIDCompleted;
        public event getWorkCompletedEventHandler getWorkCompleted;
        public event getWorkByIdCompletedEventHandler getWorkByIdCompleted;
        public event getWorkByTitleCompletedEventHandler getWorkByTitleCompleted;
        public event getWorksCompletedEventHandler getWorksCompleted;
        public event getWorksByIdCompletedEventHandler getWorksByIdCompleted;
        public event getWorksByTitleCompletedEventHandler getWorksByTitleCompleted;
        public event getBralevanWorkIDCompletedEventHandler getBralevanWorkIDCompleted;
        public event acceptUserRatingsCompletedEventHandler acceptUserRatingsCompleted;
        public event servicePingCompletedEventHandler servicePingCompleted;
        public event servicePongCompletedEventHandler servicePongCompleted;
        public event testStringCompletedEventHandler testStringCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbum", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album getAlbum(string value)
        {
            object[] results = this.Invoke("getAlbum", new object[] { value });
            return ((Album)(results[0]));
        }

        public void getAlbumAsync(string value)
        {
            this.getAlbumAsync(value, null);
        }

        public void getAlbumAsync(string value, object userState)
        {
            if ((this.getAlbumOperationCompleted == null))
            {
                this.getAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumOperationCompleted);
            }
            this.InvokeAsync("getAlbum", new object[] { value }, this.getAlbumOperationCompleted, userState);
        }

        private void OngetAlbumOperationCompleted(object arg)
        {
            if ((this.getAlbumCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumCompleted(this, new getAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album getAlbumById(string id)
        {
            object[] results = this.Invoke("getAlbumById", new object[] { id });
            return ((Album)(results[0]));
        }

        public void getAlbumByIdAsync(string id)
        {
            this.getAlbumByIdAsync(id, null);
        }

        public void getAlbumByIdAsync(string id, object userState)
        {
            if ((this.getAlbumByIdOperationCompleted == null))
            {
                this.getAlbumByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumByIdOperationCompleted);
            }
            this.InvokeAsync("getAlbumById", new object[] { id }, this.getAlbumByIdOperationCompleted, userState);
        }

        private void OngetAlbumByIdOperationCompleted(object arg)
        {
            if ((this.getAlbumByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumByIdCompleted(this, new getAlbumByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album getAlbumByTitle(string title)
        {
            object[] results = this.Invoke("getAlbumByTitle", new object[] { title });
            return ((Album)(results[0]));
        }

        public void getAlbumByTitleAsync(string title)
        {
            this.getAlbumByTitleAsync(title, null);
        }

        public void getAlbumByTitleAsync(string title, object userState)
        {
            if ((this.getAlbumByTitleOperationCompleted == null))
            {
                this.getAlbumByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumByTitleOperationCompleted);
            }
            this.InvokeAsync("getAlbumByTitle", new object[] { title }, this.getAlbumByTitleOperationCompleted, userState);
        }

        private void OngetAlbumByTitleOperationCompleted(object arg)
        {
            if ((this.getAlbumByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumByTitleCompleted(this, new getAlbumByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumByAlbumCode", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album getAlbumByAlbumCode(string title)
        {
            object[] results = this.Invoke("getAlbumByAlbumCode", new object[] { title });
            return ((Album)(results[0]));
        }

        public void getAlbumByAlbumCodeAsync(string title)
        {
            this.getAlbumByAlbumCodeAsync(title, null);
        }

        public void getAlbumByAlbumCodeAsync(string title, object userState)
        {
            if ((this.getAlbumByAlbumCodeOperationCompleted == null))
            {
                this.getAlbumByAlbumCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumByAlbumCodeOperationCompleted);
            }
            this.InvokeAsync("getAlbumByAlbumCode", new object[] { title }, this.getAlbumByAlbumCodeOperationCompleted, userState);
        }

        private void OngetAlbumByAlbumCodeOperationCompleted(object arg)
        {
            if ((this.getAlbumByAlbumCodeCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumByAlbumCodeCompleted(this, new getAlbumByAlbumCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbums", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album[] getAlbums(string value)
        {
            object[] results = this.Invoke("getAlbums", new object[] { value });
            return ((Album[])(results[0]));
        }

        public void getAlbumsAsync(string value)
        {
            this.getAlbumsAsync(value, null);
        }

        public void getAlbumsAsync(string value, object userState)
        {
            if ((this.getAlbumsOperationCompleted == null))
            {
                this.getAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsOperationCompleted);
            }
            this.InvokeAsync("getAlbums", new object[] { value }, this.getAlbumsOperationCompleted, userState);
        }

        private void OngetAlbumsOperationCompleted(object arg)
        {
            if ((this.getAlbumsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumsCompleted(this, new getAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumsById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album[] getAlbumsById(string id)
        {
            object[] results = this.Invoke("getAlbumsById", new object[] { id });
            return ((Album[])(results[0]));
        }

        public void getAlbumsByIdAsync(string id)
        {
            this.getAlbumsByIdAsync(id, null);
        }

        public void getAlbumsByIdAsync(string id, object userState)
        {
            if ((this.getAlbumsByIdOperationCompleted == null))
            {
                this.getAlbumsByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsByIdOperationCompleted);
            }
            this.InvokeAsync("getAlbumsById", new object[] { id }, this.getAlbumsByIdOperationCompleted, userState);
        }

        private void OngetAlbumsByIdOperationCompleted(object arg)
        {
            if ((this.getAlbumsByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumsByIdCompleted(this, new getAlbumsByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumsByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Album[] getAlbumsByTitle(string title)
        {
            object[] results = this.Invoke("getAlbumsByTitle", new object[] { title });
            return ((Album[])(results[0]));
        }

        public void getAlbumsByTitleAsync(string title)
        {
            this.getAlbumsByTitleAsync(title, null);
        }

        public void getAlbumsByTitleAsync(string title, object userState)
        {
            if ((this.getAlbumsByTitleOperationCompleted == null))
            {
                this.getAlbumsByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsByTitleOperationCompleted);
            }
            this.InvokeAsync("getAlbumsByTitle", new object[] { title }, this.getAlbumsByTitleOperationCompleted, userState);
        }

        private void OngetAlbumsByTitleOperationCompleted(object arg)
        {
            if ((this.getAlbumsByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumsByTitleCompleted(this, new getAlbumsByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getBralevanAlbumID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string getBralevanAlbumID(string A_ID)
        {
            object[] results = this.Invoke("getBralevanAlbumID", new object[] { A_ID });
            return ((string)(results[0]));
        }

        public void getBralevanAlbumIDAsync(string A_ID)
        {
            this.getBralevanAlbumIDAsync(A_ID, null);
        }

        public void getBralevanAlbumIDAsync(string A_ID, object userState)
        {
            if ((this.getBralevanAlbumIDOperationCompleted == null))
            {
                this.getBralevanAlbumIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBralevanAlbumIDOperationCompleted);
            }
            this.InvokeAsync("getBralevanAlbumID", new object[] { A_ID }, this.getBralevanAlbumIDOperationCompleted, userState);
        }

        private void OngetBralevanAlbumIDOperationCompleted(object arg)
        {
            if ((this.getBralevanAlbumIDCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBralevanAlbumIDCompleted(this, new getBralevanAlbumIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getCompleteAlbum", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public AlbumComplete getCompleteAlbum(string album_id, string disc_number)
        {
            object[] results = this.Invoke("getCompleteAlbum", new object[] { album_id, disc_number });
            return ((AlbumComplete)(results[0]));
        }

        public void getCompleteAlbumAsync(string album_id, string disc_number)
        {
            this.getCompleteAlbumAsync(album_id, disc_number, null);
        }

        public void getCompleteAlbumAsync(string album_id, string disc_number, object userState)
        {
            if ((this.getCompleteAlbumOperationCompleted == null))
            {
                this.getCompleteAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCompleteAlbumOperationCompleted);
            }
            this.InvokeAsync("getCompleteAlbum", new object[] { album_id, disc_number }, this.getCompleteAlbumOperationCompleted, userState);
        }

        private void OngetCompleteAlbumOperationCompleted(object arg)
        {
            if ((this.getCompleteAlbumCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCompleteAlbumCompleted(this, new getCompleteAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#logBralevanError", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string logBralevanError(string method_name, string request_content, string response_content)
        {
            object[] results = this.Invoke("logBralevanError", new object[] { method_name, request_content, response_content });
            return ((string)(results[0]));
        }

        public void logBralevanErrorAsync(string method_name, string request_content, string response_content)
        {
            this.logBralevanErrorAsync(method_name, request_content, response_content, null);
        }

        public void logBralevanErrorAsync(string method_name, string request_content, string response_content, object userState)
        {
            if ((this.logBralevanErrorOperationCompleted == null))
            {
                this.logBralevanErrorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogBralevanErrorOperationCompleted);
            }
            this.InvokeAsync("logBralevanError", new object[] { method_name, request_content, response_content }, this.logBralevanErrorOperationCompleted, userState);
        }

        private void OnlogBralevanErrorOperationCompleted(object arg)
        {
            if ((this.logBralevanErrorCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logBralevanErrorCompleted(this, new logBralevanErrorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#ValidateEmail", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ValidateEmail(string email, string player_id)
        {
            object[] results = this.Invoke("ValidateEmail", new object[] { email, player_id });
            return ((string)(results[0]));
        }

        public void ValidateEmailAsync(string email, string player_id)
        {
            this.ValidateEmailAsync(email, player_id, null);
        }

        public void ValidateEmailAsync(string email, string player_id, object userState)
        {
            if ((this.ValidateEmailOperationCompleted == null))
            {
                this.ValidateEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateEmailOperationCompleted);
            }
            this.InvokeAsync("ValidateEmail", new object[] { email, player_id }, this.ValidateEmailOperationCompleted, userState);
        }

        private void OnValidateEmailOperationCompleted(object arg)
        {
            if ((this.ValidateEmailCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ValidateEmailCompleted(this, new ValidateEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtist", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist getArtist(string value, string artistType)
        {
            object[] results = this.Invoke("getArtist", new object[] { value, artistType });
            return ((Artist)(results[0]));
        }

        public void getArtistAsync(string value, string artistType)
        {
            this.getArtistAsync(value, artistType, null);
        }

        public void getArtistAsync(string value, string artistType, object userState)
        {
            if ((this.getArtistOperationCompleted == null))
            {
                this.getArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistOperationCompleted);
            }
            this.InvokeAsync("getArtist", new object[] { value, artistType }, this.getArtistOperationCompleted, userState);
        }

        private void OngetArtistOperationCompleted(object arg)
        {
            if ((this.getArtistCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistCompleted(this, new getArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtistById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist getArtistById(string id, string artistType)
        {
            object[] results = this.Invoke("getArtistById", new object[] { id, artistType });
            return ((Artist)(results[0]));
        }

        public void getArtistByIdAsync(string id, string artistType)
        {
            this.getArtistByIdAsync(id, artistType, null);
        }

        public void getArtistByIdAsync(string id, string artistType, object userState)
        {
            if ((this.getArtistByIdOperationCompleted == null))
            {
                this.getArtistByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistByIdOperationCompleted);
            }
            this.InvokeAsync("getArtistById", new object[] { id, artistType }, this.getArtistByIdOperationCompleted, userState);
        }

        private void OngetArtistByIdOperationCompleted(object arg)
        {
            if ((this.getArtistByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistByIdCompleted(this, new getArtistByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtistByName", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist getArtistByName(string name, string artistType)
        {
            object[] results = this.Invoke("getArtistByName", new object[] { name, artistType });
            return ((Artist)(results[0]));
        }

        public void getArtistByNameAsync(string name, string artistType)
        {
            this.getArtistByNameAsync(name, artistType, null);
        }

        public void getArtistByNameAsync(string name, string artistType, object userState)
        {
            if ((this.getArtistByNameOperationCompleted == null))
            {
                this.getArtistByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistByNameOperationCompleted);
            }
            this.InvokeAsync("getArtistByName", new object[] { name, artistType }, this.getArtistByNameOperationCompleted, userState);
        }

        private void OngetArtistByNameOperationCompleted(object arg)
        {
            if ((this.getArtistByNameCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistByNameCompleted(this, new getArtistByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtists", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist[] getArtists(string value, string artistType, string lookupType)
        {
            object[] results = this.Invoke("getArtists", new object[] { value, artistType, lookupType });
            return ((Artist[])(results[0]));
        }

        public void getArtistsAsync(string value, string artistType, string lookupType)
        {
            this.getArtistsAsync(value, artistType, lookupType, null);
        }

        public void getArtistsAsync(string value, string artistType, string lookupType, object userState)
        {
            if ((this.getArtistsOperationCompleted == null))
            {
                this.getArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsOperationCompleted);
            }
            this.InvokeAsync("getArtists", new object[] { value, artistType, lookupType }, this.getArtistsOperationCompleted, userState);
        }

        private void OngetArtistsOperationCompleted(object arg)
        {
            if ((this.getArtistsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistsCompleted(this, new getArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtistsById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist[] getArtistsById(string id, string artistType, string lookupType)
        {
            object[] results = this.Invoke("getArtistsById", new object[] { id, artistType, lookupType });
            return ((Artist[])(results[0]));
        }

        public void getArtistsByIdAsync(string id, string artistType, string lookupType)
        {
            this.getArtistsByIdAsync(id, artistType, lookupType, null);
        }

        public void getArtistsByIdAsync(string id, string artistType, string lookupType, object userState)
        {
            if ((this.getArtistsByIdOperationCompleted == null))
            {
                this.getArtistsByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsByIdOperationCompleted);
            }
            this.InvokeAsync("getArtistsById", new object[] { id, artistType, lookupType }, this.getArtistsByIdOperationCompleted, userState);
        }

        private void OngetArtistsByIdOperationCompleted(object arg)
        {
            if ((this.getArtistsByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistsByIdCompleted(this, new getArtistsByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getArtistsByName", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Artist[] getArtistsByName(string name, string artistType, string lookupType)
        {
            object[] results = this.Invoke("getArtistsByName", new object[] { name, artistType, lookupType });
            return ((Artist[])(results[0]));
        }

        public void getArtistsByNameAsync(string name, string artistType, string lookupType)
        {
            this.getArtistsByNameAsync(name, artistType, lookupType, null);
        }

        public void getArtistsByNameAsync(string name, string artistType, string lookupType, object userState)
        {
            if ((this.getArtistsByNameOperationCompleted == null))
            {
                this.getArtistsByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsByNameOperationCompleted);
            }
            this.InvokeAsync("getArtistsByName", new object[] { name, artistType, lookupType }, this.getArtistsByNameOperationCompleted, userState);
        }

        private void OngetArtistsByNameOperationCompleted(object arg)
        {
            if ((this.getArtistsByNameCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistsByNameCompleted(this, new getArtistsByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTrack", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track getTrack(string value)
        {
            object[] results = this.Invoke("getTrack", new object[] { value });
            return ((Track)(results[0]));
        }

        public void getTrackAsync(string value)
        {
            this.getTrackAsync(value, null);
        }

        public void getTrackAsync(string value, object userState)
        {
            if ((this.getTrackOperationCompleted == null))
            {
                this.getTrackOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackOperationCompleted);
            }
            this.InvokeAsync("getTrack", new object[] { value }, this.getTrackOperationCompleted, userState);
        }

        private void OngetTrackOperationCompleted(object arg)
        {
            if ((this.getTrackCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackCompleted(this, new getTrackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTrackById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track getTrackById(string id)
        {
            object[] results = this.Invoke("getTrackById", new object[] { id });
            return ((Track)(results[0]));
        }

        public void getTrackByIdAsync(string id)
        {
            this.getTrackByIdAsync(id, null);
        }

        public void getTrackByIdAsync(string id, object userState)
        {
            if ((this.getTrackByIdOperationCompleted == null))
            {
                this.getTrackByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByIdOperationCompleted);
            }
            this.InvokeAsync("getTrackById", new object[] { id }, this.getTrackByIdOperationCompleted, userState);
        }

        private void OngetTrackByIdOperationCompleted(object arg)
        {
            if ((this.getTrackByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByIdCompleted(this, new getTrackByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTrackByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track getTrackByTitle(string title)
        {
            object[] results = this.Invoke("getTrackByTitle", new object[] { title });
            return ((Track)(results[0]));
        }

        public void getTrackByTitleAsync(string title)
        {
            this.getTrackByTitleAsync(title, null);
        }

        public void getTrackByTitleAsync(string title, object userState)
        {
            if ((this.getTrackByTitleOperationCompleted == null))
            {
                this.getTrackByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByTitleOperationCompleted);
            }
            this.InvokeAsync("getTrackByTitle", new object[] { title }, this.getTrackByTitleOperationCompleted, userState);
        }

        private void OngetTrackByTitleOperationCompleted(object arg)
        {
            if ((this.getTrackByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByTitleCompleted(this, new getTrackByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTrackByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track getTrackFullBasic(TrackInfo track_info)
        {
            object[] results = this.Invoke("getTrackFullBasic", new object[] { track_info });
            return ((Track)(results[0]));
        }

        public void getTrackFullBasicAsync(TrackInfo track_info)
        {
            this.getTrackFullBasicAsync(track_info, null);
        }

        public void getTrackFullBasicAsync(TrackInfo track_info, object userState)
        {
            if ((this.getTrackFullBasicOperationCompleted == null))
            {
                this.getTrackFullBasicOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackFullBasicOperationCompleted);
            }
            this.InvokeAsync("getTrackFullBasic", new object[] { track_info }, this.getTrackFullBasicOperationCompleted, userState);
        }

        private void OngetTrackFullBasicOperationCompleted(object arg)
        {
            if ((this.getTrackFullBasicCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackFullBasicCompleted(this, new getTrackFullBasicCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTrackByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public TrackComplete getTrackFullComplete(TrackInfo track_info)
        {
            object[] results = this.Invoke("getTrackFullComplete", new object[] { track_info });
            return ((TrackComplete)(results[0]));
        }

        public void getTrackFullCompleteAsync(TrackInfo track_info)
        {
            this.getTrackFullCompleteAsync(track_info, null);
        }

        public void getTrackFullCompleteAsync(TrackInfo track_info, object userState)
        {
            if ((this.getTrackFullCompleteOperationCompleted == null))
            {
                this.getTrackFullCompleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackFullCompleteOperationCompleted);
            }
            this.InvokeAsync("getTrackFullComplete", new object[] { track_info }, this.getTrackFullCompleteOperationCompleted, userState);
        }

        private void OngetTrackFullCompleteOperationCompleted(object arg)
        {
            if ((this.getTrackFullCompleteCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackFullCompleteCompleted(this, new getTrackFullCompleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getAlbumTracks", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track[] getAlbumTracks(TrackInfo[] track_info)
        {
            object[] results = this.Invoke("getAlbumTracks", new object[] { track_info });
            return ((Track[])(results[0]));
        }

        public void getAlbumTracksAsync(TrackInfo[] track_info)
        {
            this.getAlbumTracksAsync(track_info, null);
        }

        public void getAlbumTracksAsync(TrackInfo[] track_info, object userState)
        {
            if ((this.getAlbumTracksOperationCompleted == null))
            {
                this.getAlbumTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumTracksOperationCompleted);
            }
            this.InvokeAsync("getAlbumTracks", new object[] { track_info }, this.getAlbumTracksOperationCompleted, userState);
        }

        private void OngetAlbumTracksOperationCompleted(object arg)
        {
            if ((this.getAlbumTracksCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAlbumTracksCompleted(this, new getAlbumTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getPossibleAlbums", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PossibleAlbum[] getPossibleAlbums(TrackInfo[] track_info, string start_index, string num_results)
        {
            object[] results = this.Invoke("getPossibleAlbums", new object[] { track_info, start_index, num_results });
            return ((PossibleAlbum[])(results[0]));
        }

        public void getPossibleAlbumsAsync(TrackInfo[] track_info, string start_index, string num_results)
        {
            this.getPossibleAlbumsAsync(track_info, start_index, num_results, null);
        }

        public void getPossibleAlbumsAsync(TrackInfo[] track_info, string start_index, string num_results, object userState)
        {
            if ((this.getPossibleAlbumsOperationCompleted == null))
            {
                this.getPossibleAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPossibleAlbumsOperationCompleted);
            }
            this.InvokeAsync("getPossibleAlbums", new object[] { track_info, start_index, num_results }, this.getPossibleAlbumsOperationCompleted, userState);
        }

        private void OngetPossibleAlbumsOperationCompleted(object arg)
        {
            if ((this.getPossibleAlbumsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPossibleAlbumsCompleted(this, new getPossibleAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTracks", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track[] getTracks(string value, string parentType)
        {
            object[] results = this.Invoke("getTracks", new object[] { value, parentType });
            return ((Track[])(results[0]));
        }

        public void getTracksAsync(string value, string parentType)
        {
            this.getTracksAsync(value, parentType, null);
        }

        public void getTracksAsync(string value, string parentType, object userState)
        {
            if ((this.getTracksOperationCompleted == null))
            {
                this.getTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksOperationCompleted);
            }
            this.InvokeAsync("getTracks", new object[] { value, parentType }, this.getTracksOperationCompleted, userState);
        }

        private void OngetTracksOperationCompleted(object arg)
        {
            if ((this.getTracksCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTracksCompleted(this, new getTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTracksById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track[] getTracksById(string id, string parentType)
        {
            object[] results = this.Invoke("getTracksById", new object[] { id, parentType });
            return ((Track[])(results[0]));
        }

        public void getTracksByIdAsync(string id, string parentType)
        {
            this.getTracksByIdAsync(id, parentType, null);
        }

        public void getTracksByIdAsync(string id, string parentType, object userState)
        {
            if ((this.getTracksByIdOperationCompleted == null))
            {
                this.getTracksByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksByIdOperationCompleted);
            }
            this.InvokeAsync("getTracksById", new object[] { id, parentType }, this.getTracksByIdOperationCompleted, userState);
        }

        private void OngetTracksByIdOperationCompleted(object arg)
        {
            if ((this.getTracksByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTracksByIdCompleted(this, new getTracksByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getTracksByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Track[] getTracksByTitle(string title, string parentType)
        {
            object[] results = this.Invoke("getTracksByTitle", new object[] { title, parentType });
            return ((Track[])(results[0]));
        }

        public void getTracksByTitleAsync(string title, string parentType)
        {
            this.getTracksByTitleAsync(title, parentType, null);
        }

        public void getTracksByTitleAsync(string title, string parentType, object userState)
        {
            if ((this.getTracksByTitleOperationCompleted == null))
            {
                this.getTracksByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksByTitleOperationCompleted);
            }
            this.InvokeAsync("getTracksByTitle", new object[] { title, parentType }, this.getTracksByTitleOperationCompleted, userState);
        }

        private void OngetTracksByTitleOperationCompleted(object arg)
        {
            if ((this.getTracksByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTracksByTitleCompleted(this, new getTracksByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getBralevanTrackID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string getBralevanTrackID(string T_ID)
        {
            object[] results = this.Invoke("getBralevanTrackID", new object[] { T_ID });
            return ((string)(results[0]));
        }

        public void getBralevanTrackIDAsync(string T_ID)
        {
            this.getBralevanTrackIDAsync(T_ID, null);
        }

        public void getBralevanTrackIDAsync(string T_ID, object userState)
        {
            if ((this.getBralevanTrackIDOperationCompleted == null))
            {
                this.getBralevanTrackIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBralevanTrackIDOperationCompleted);
            }
            this.InvokeAsync("getBralevanTrackID", new object[] { T_ID }, this.getBralevanTrackIDOperationCompleted, userState);
        }

        private void OngetBralevanTrackIDOperationCompleted(object arg)
        {
            if ((this.getBralevanTrackIDCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBralevanTrackIDCompleted(this, new getBralevanTrackIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getBralevanClassTrackID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string getBralevanClassTrackID(string T_ID, string R_ID, string media_num, string track_num)
        {
            object[] results = this.Invoke("getBralevanClassTrackID", new object[] { T_ID, R_ID, media_num, track_num });
            return ((string)(results[0]));
        }

        public void getBralevanClassTrackIDAsync(string T_ID, string R_ID, string media_num, string track_num)
        {
            this.getBralevanClassTrackIDAsync(T_ID, R_ID, media_num, track_num, null);
        }

        public void getBralevanClassTrackIDAsync(string T_ID, string R_ID, string media_num, string track_num, object userState)
        {
            if ((this.getBralevanClassTrackIDOperationCompleted == null))
            {
                this.getBralevanClassTrackIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBralevanClassTrackIDOperationCompleted);
            }
            this.InvokeAsync("getBralevanClassTrackID", new object[] { T_ID, R_ID, media_num, track_num }, this.getBralevanClassTrackIDOperationCompleted, userState);
        }

        private void OngetBralevanClassTrackIDOperationCompleted(object arg)
        {
            if ((this.getBralevanClassTrackIDCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBralevanClassTrackIDCompleted(this, new getBralevanClassTrackIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWork", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work getWork(string value)
        {
            object[] results = this.Invoke("getWork", new object[] { value });
            return ((Work)(results[0]));
        }

        public void getWorkAsync(string value)
        {
            this.getWorkAsync(value, null);
        }

        public void getWorkAsync(string value, object userState)
        {
            if ((this.getWorkOperationCompleted == null))
            {
                this.getWorkOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorkOperationCompleted);
            }
            this.InvokeAsync("getWork", new object[] { value }, this.getWorkOperationCompleted, userState);
        }

        private void OngetWorkOperationCompleted(object arg)
        {
            if ((this.getWorkCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorkCompleted(this, new getWorkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWorkById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work getWorkById(string id)
        {
            object[] results = this.Invoke("getWorkById", new object[] { id });
            return ((Work)(results[0]));
        }

        public void getWorkByIdAsync(string id)
        {
            this.getWorkByIdAsync(id, null);
        }

        public void getWorkByIdAsync(string id, object userState)
        {
            if ((this.getWorkByIdOperationCompleted == null))
            {
                this.getWorkByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorkByIdOperationCompleted);
            }
            this.InvokeAsync("getWorkById", new object[] { id }, this.getWorkByIdOperationCompleted, userState);
        }

        private void OngetWorkByIdOperationCompleted(object arg)
        {
            if ((this.getWorkByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorkByIdCompleted(this, new getWorkByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWorkByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work getWorkByTitle(string title)
        {
            object[] results = this.Invoke("getWorkByTitle", new object[] { title });
            return ((Work)(results[0]));
        }

        public void getWorkByTitleAsync(string title)
        {
            this.getWorkByTitleAsync(title, null);
        }

        public void getWorkByTitleAsync(string title, object userState)
        {
            if ((this.getWorkByTitleOperationCompleted == null))
            {
                this.getWorkByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorkByTitleOperationCompleted);
            }
            this.InvokeAsync("getWorkByTitle", new object[] { title }, this.getWorkByTitleOperationCompleted, userState);
        }

        private void OngetWorkByTitleOperationCompleted(object arg)
        {
            if ((this.getWorkByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorkByTitleCompleted(this, new getWorkByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWorks", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work[] getWorks(string value)
        {
            object[] results = this.Invoke("getWorks", new object[] { value });
            return ((Work[])(results[0]));
        }

        public void getWorksAsync(string value)
        {
            this.getWorksAsync(value, null);
        }

        public void getWorksAsync(string value, object userState)
        {
            if ((this.getWorksOperationCompleted == null))
            {
                this.getWorksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorksOperationCompleted);
            }
            this.InvokeAsync("getWorks", new object[] { value }, this.getWorksOperationCompleted, userState);
        }

        private void OngetWorksOperationCompleted(object arg)
        {
            if ((this.getWorksCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorksCompleted(this, new getWorksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWorksById", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work[] getWorksById(string id)
        {
            object[] results = this.Invoke("getWorksById", new object[] { id });
            return ((Work[])(results[0]));
        }

        public void getWorksByIdAsync(string id)
        {
            this.getWorksByIdAsync(id, null);
        }

        public void getWorksByIdAsync(string id, object userState)
        {
            if ((this.getWorksByIdOperationCompleted == null))
            {
                this.getWorksByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorksByIdOperationCompleted);
            }
            this.InvokeAsync("getWorksById", new object[] { id }, this.getWorksByIdOperationCompleted, userState);
        }

        private void OngetWorksByIdOperationCompleted(object arg)
        {
            if ((this.getWorksByIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorksByIdCompleted(this, new getWorksByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getWorksByTitle", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Work[] getWorksByTitle(string title)
        {
            object[] results = this.Invoke("getWorksByTitle", new object[] { title });
            return ((Work[])(results[0]));
        }

        public void getWorksByTitleAsync(string title)
        {
            this.getWorksByTitleAsync(title, null);
        }

        public void getWorksByTitleAsync(string title, object userState)
        {
            if ((this.getWorksByTitleOperationCompleted == null))
            {
                this.getWorksByTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWorksByTitleOperationCompleted);
            }
            this.InvokeAsync("getWorksByTitle", new object[] { title }, this.getWorksByTitleOperationCompleted, userState);
        }

        private void OngetWorksByTitleOperationCompleted(object arg)
        {
            if ((this.getWorksByTitleCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWorksByTitleCompleted(this, new getWorksByTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#getBralevanWorkID", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string getBralevanWorkID(string F_ID, string C_ID)
        {
            object[] results = this.Invoke("getBralevanWorkID", new object[] { F_ID, C_ID });
            return ((string)(results[0]));
        }

        public void getBralevanWorkIDAsync(string F_ID, string C_ID)
        {
            this.getBralevanWorkIDAsync(F_ID, C_ID, null);
        }

        public void getBralevanWorkIDAsync(string F_ID, string C_ID, object userState)
        {
            if ((this.getBralevanWorkIDOperationCompleted == null))
            {
                this.getBralevanWorkIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBralevanWorkIDOperationCompleted);
            }
            this.InvokeAsync("getBralevanWorkID", new object[] { F_ID, C_ID }, this.getBralevanWorkIDOperationCompleted, userState);
        }

        private void OngetBralevanWorkIDOperationCompleted(object arg)
        {
            if ((this.getBralevanWorkIDCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBralevanWorkIDCompleted(this, new getBralevanWorkIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#acceptUserRatings", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string acceptUserRatings(string player_id, string user_id, Rating[] ratings)
        {
            object[] results = this.Invoke("acceptUserRatings", new object[] { player_id, user_id, ratings });
            return ((string)(results[0]));
        }

        public void acceptUserRatingsAsync(string player_id, string user_id, Rating[] ratings)
        {
            this.acceptUserRatingsAsync(player_id, user_id, ratings, null);
        }

        public void acceptUserRatingsAsync(string player_id, string user_id, Rating[] ratings, object userState)
        {
            if ((this.acceptUserRatingsOperationCompleted == null))
            {
                this.acceptUserRatingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnacceptUserRatingsOperationCompleted);
            }
            this.InvokeAsync("acceptUserRatings", new object[] { player_id, user_id, ratings }, this.acceptUserRatingsOperationCompleted, userState);
        }

        private void OnacceptUserRatingsOperationCompleted(object arg)
        {
            if ((this.acceptUserRatingsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.acceptUserRatingsCompleted(this, new acceptUserRatingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#servicePing", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Pong servicePing(string username)
        {
            object[] results = this.Invoke("servicePing", new object[] { username });
            return ((Pong)(results[0]));
        }

        public void servicePingAsync(string username)
        {
            this.servicePingAsync(username, null);
        }

        public void servicePingAsync(string username, object userState)
        {
            if ((this.servicePingOperationCompleted == null))
            {
                this.servicePingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnservicePingOperationCompleted);
            }
            this.InvokeAsync("servicePing", new object[] { username }, this.servicePingOperationCompleted, userState);
        }

        private void OnservicePingOperationCompleted(object arg)
        {
            if ((this.servicePingCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.servicePingCompleted(this, new servicePingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#servicePong", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Pong servicePong(string username)
        {
            object[] results = this.Invoke("servicePong", new object[] { username });
            return ((Pong)(results[0]));
        }

        public void servicePongAsync(string username)
        {
            this.servicePongAsync(username, null);
        }

        public void servicePongAsync(string username, object userState)
        {
            if ((this.servicePongOperationCompleted == null))
            {
                this.servicePongOperationCompleted = new System.Threading.SendOrPostCallback(this.OnservicePongOperationCompleted);
            }
            this.InvokeAsync("servicePong", new object[] { username }, this.servicePongOperationCompleted, userState);
        }

        private void OnservicePongOperationCompleted(object arg)
        {
            if ((this.servicePongCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.servicePongCompleted(this, new servicePongCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MusicVault#testString", RequestNamespace = "urn:MusicVault", ResponseNamespace = "urn:MusicVault")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string testString(string input)
        {
            object[] results = this.Invoke("testString", new object[] { input });
            return ((string)(results[0]));
        }

        public void testStringAsync(string input)
        {
            this.testStringAsync(input, null);
        }

        public void testStringAsync(string input, object userState)
        {
            if ((this.testStringOperationCompleted == null))
            {
                this.testStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OntestStringOperationCompleted);
            }
            this.InvokeAsync("testString", new object[] { input }, this.testStringOperationCompleted, userState);
        }

        private void OntestStringOperationCompleted(object arg)
        {
            if ((this.testStringCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.testStringCompleted(this, new testStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }
}
