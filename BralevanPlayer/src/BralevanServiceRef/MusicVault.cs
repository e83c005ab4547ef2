/*
 * Wraps each synchronous SOAP call made through this client with a permission gate, a limit on
 * calls in flight, a retry wrapper and error reporting to the service. The generated web methods
 * call this.Invoke, which resolves to the Invoke declared here. Invoke lets a call through when
 * the handler has a positive UserId, the method is listed in NoValidationRequired, or
 * BypassValidation is set. Otherwise it asks TrackUI.Validate at most once per instance. Allowed
 * calls wait for a slot, then run InvokeLoggingErrors inside TrackUI.TimeoutErrorRetry.
 * InvokeLoggingErrors repeats the base request and response steps through reflection on non-public
 * members, so the web request and response are held in locals it can pass to logBralevanError on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bralevan.Player.BralevanServiceRef;
using System.Windows.Forms;
using Bralevan.Player.Data;
using System.Web.Services.Protocols;
using System.Net;
using System.IO;
using System.Threading;

namespace Bralevan.Player.BralevanServiceRef
{
    public partial class MusicVault
    {
        public MusicVault(Handler handler, IWin32Window owner) : this(handler, owner, false) { }
        /// <summary>
        /// Chains to this() first, so Url is already loaded from settings. UpdateUserId runs before
        /// the handler is stored, so the first Invoke reads a refreshed UserId.
        /// </summary>
        public MusicVault(Handler handler, IWin32Window owner, bool bypassValidation) : this()
        {
            if (handler == null) { throw new ArgumentNullException("handler"); }
            _handler = handler;
            _handler.UpdateUserId();
            Owner = owner;
            BypassValidation = bypassValidation;
        }
        public bool BypassValidation { get; set; }
        public IWin32Window Owner { get; set; }

        /// <summary>
        /// Counts this instance's calls in flight; it is only read or changed inside lock (_lock).
        /// </summary>
        private Int32 _concurrent;
        private readonly Handler _handler;
        /// <summary>
        /// Set after the first refused check whether or not Validate returned true. Later unlisted
        /// calls therefore pass only if UserId has become positive or BypassValidation is set;
        /// otherwise they throw NotValidatedException.
        /// </summary>
        private Boolean _triedToValidate;

        protected Object[] Invoke(String methodName, Object[] parameters)
        {
            // Example: with UserId 0 and methodName "logBralevanError", validate is true and no
            // prompt is shown.
            Boolean validate = _handler.UserId > 0 || NoValidationRequired.Contains(methodName) || BypassValidation;
            if (!validate)
            {
                // make sure we don't keep doing the same thing each time a service gets called
                if (!_triedToValidate) { validate = TrackUI.Validate(_handler, Owner); }
                _triedToValidate = true;
            }
            if (validate)
            {
                TrackUI.TimeoutErrorRetryDelegate<Object[]> invoke = () =>
                {
                    Object[] result;
                    try
                    {
                        // Pumps UI messages while waiting so the window stays responsive. It
                        // rechecks every 3 seconds while more than MAX_CONCURRENT calls are
                        // counted. The check and the count are taken together under the lock.
                        while (true)
                        {
                            // The test is <=, so up to 21 calls can be counted: a caller that sees
                            // 20 still enters and raises the count to 21.
                            lock (_lock) { if (_concurrent <= MAX_CONCURRENT) { ++_concurrent; break; } }
                            Application.DoEvents();
                            Thread.Sleep(1000*3);
                        }
                        // Any exception from here leaves through the finally, which lowers the
                        // count before TimeoutErrorRetry sees the exception.
                        result = InvokeLoggingErrors(methodName, parameters);
                    }
                    finally { lock (_lock) { --_concurrent; } }
                    return result;
                };
                // Each time TimeoutErrorRetry runs the delegate, the wait for a slot and the
                // counting start over.
                return TrackUI.TimeoutErrorRetry(invoke);
            }
            else { throw new NotValidatedException("Web services cannot be used until email address has been verified"); }
        }

        private const Int32 MAX_CONCURRENT = 20;
        private static readonly Object _lock = new Object();

        /// <summary>
        /// Builds a new list on every read, so changes a caller makes to it never reach later
        /// checks. Contains compares exact, case-sensitive operation names.
        /// </summary>
        public IList<String> NoValidationRequired
        {
            get { return new List<String>(new String[] { "ValidateEmail", "acceptUserRatings", "logBralevanError" }); }
        }

        /// <summary>
        /// Thrown by Invoke when the gate refuses a call.
        /// </summary>
        public class NotValidatedException : ApplicationException
        {
            public NotValidatedException() : base() { }
            public NotValidatedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            public NotValidatedException(string message) : base(message) { }
            public NotValidatedException(string message, Exception innerException) : base(message, innerException) { }
        }

        private Object[] InvokeLoggingErrors(String methodName, Object[] parameters)
        {
            WebResponse webResponse = null;
            WebRequest webRequest = null;
            try
            {
                #region Write the request
                // Each of these InvokeMember calls binds by exact member name at run time, so a
                // renamed or missing base member throws on every call instead of failing at build
                // time.
                webRequest = this.GetWebRequest((Uri)base.GetType().InvokeMember("Uri", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty, null, this, null));
                base.GetType().InvokeMember("NotifyClientCallOut", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { webRequest });
                base.GetType().InvokeMember("PendingSyncRequest", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, this, new object[] { webRequest });
                SoapClientMessage message = (SoapClientMessage)typeof(SoapHttpClientProtocol).InvokeMember("BeforeSerialize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { webRequest, methodName, parameters });
                Stream requestStream = webRequest.GetRequestStream();
                try
                {
                    typeof(SoapClientMessage).InvokeMember("SetStream", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, message, new object[] { requestStream });
                    typeof(SoapHttpClientProtocol).InvokeMember("Serialize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { message });
                }
                finally { requestStream.Close(); }
                #endregion

                webResponse = this.GetWebResponse(webRequest);
                Stream responseStream = null;
                try
                {
                    responseStream = webResponse.GetResponseStream();
                    // The object array returned here passes back through Invoke unchanged; the
                    // generated methods cast its first element to their result type.
                    return (Object[])typeof(SoapHttpClientProtocol).InvokeMember("ReadResponse", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { message, webResponse, responseStream, false });
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException is System.Xml.XmlException)
                {
                    // Turns a wrapped XmlException into an InvalidOperationException that keeps
                    // the XML error as its inner exception. The outer catch then logs it and
                    // rethrows it as is.
                    throw new InvalidOperationException("Response is not well-formed XML.", e.InnerException);
                }
                finally { if(responseStream != null) { responseStream.Close(); } }
            }
            catch (Exception e)
            {
                // Goes through base.Invoke to skip the gate, the count and the retry, so a failing
                // log call can't recurse. Its own errors are swallowed so the original exception
                // is rethrown, unwrapped from the reflection call that carried it.
                try { base.Invoke("logBralevanError", new String[] { methodName, webRequest == null ? null : webRequest.ToString(), webResponse == null ? null : webResponse.ToString() }); }
                catch { }
                // Example: a SoapException raised inside ReadResponse arrives wrapped in
                // TargetInvocationException. Capture(...).Throw() rethrows the SoapException
                // itself with its original stack trace, so callers catch the inner type.
                if (e is System.Reflection.TargetInvocationException) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                throw;
            }
            finally
            {
                // Clears PendingSyncRequest only while it still holds this call's request, so a
                // request stored there by another call is left in place.
                if (webRequest == base.GetType().InvokeMember("PendingSyncRequest", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty, null, this, null))
                {
                    base.GetType().InvokeMember("PendingSyncRequest", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, this, new object[] { null });
                }
            }
        }
    }
}
