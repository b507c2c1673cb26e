/*
 * Cancelable event data that describes either a cash register action with a text, or an FPError
 * with optional status bits. The action constructor leaves Error null. Both error constructors set
 * Action to KasaAction.Error and copy Description from the error.
 */
using System;

namespace ZaltaRio.FP
{
    public class KasaCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private KasaAction _action;
        private string _description = "";
        private StatusBits _mStatusFP;
        private readonly FPError _mError;

        public StatusBits StatusFP
        {
            get { return _mStatusFP; }
            set { _mStatusFP = value; }
        }
        /// <summary>
        /// Cancel starts as false, and handlers may set it.
        /// </summary>
        public KasaCancelEventArgs(
            KasaAction action, string strDescription) : base(false)
        {
            _action = action;
            _description = strDescription;
            _mError = null;
        }

        public KasaCancelEventArgs(FPError error)
        {
            _action = KasaAction.Error;
            // Reads error.Description, so passing a null error throws here.
            _description = error.Description;
            _mError = error;
        }

        public KasaCancelEventArgs(FPError error, StatusBits statusFP)
        {
            _action = KasaAction.Error;
            // Only this constructor sets StatusFP; the others leave it at its default until the
            // setter is used.
            _mStatusFP = statusFP;
            _description = error.Description;
            _mError = error;
        }

        public KasaAction Action
        {
            get
            {
                return _action;
            }
        }

        public string Description
        {
            get { return _description; }
        }
        public FPError Error
        {
            get { return _mError; }
        }
 
    }
}
