/*
 * Hosts a COM ActiveX control on a Windows Forms surface by deriving from AxHost, which creates
 * the COM object from the class id passed to the base constructor. AxHost then calls
 * AttachInterfaces, which stores the control's _DCCVQB interface in ocx. Every public member
 * forwards to that field and throws InvalidActiveXStateException while it is still null.
 * CreateSink registers an event sink object on the control's _DCCVQBEvents connection point and
 * keeps the resulting cookie so that DetachSink can unregister the sink later.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CCVQBLib;

namespace AxCCVQBLib
{
    /// <summary>
    /// This class id matches the string passed to the base constructor, and AxHost creates the COM
    /// object from the constructor value, so keep the two in step.
    /// </summary>
    [ClsidAttribute("{9F0310B5-7D29-4943-B70D-227D9BA0715B}")]
    [DesignTimeVisible(true)]
    public class AxCCVQB : AxHost
    {
        /// <summary>
        /// Set by AttachInterfaces and null until then; every wrapper member below reads it.
        /// </summary>
        private _DCCVQB ocx = null;
        private AxCCVQBEventMulticaster eventMulticaster = null;
        /// <summary>
        /// Holds the connection point registration made in CreateSink; DetachSink disconnects it.
        /// </summary>
        private ConnectionPointCookie cookie = null;

        public AxCCVQB() : base("9F0310B5-7D29-4943-B70D-227D9BA0715B")
        {
        }

        /// <summary>
        /// DispId gives the dispatch number for this property, and the hidden serialization setting
        /// stops the forms designer from writing its value into designer code.
        /// </summary>
        [
           DispId(11)
        , DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public virtual bool dirty
        {
            get
            {
                // The getter and setter check separately so that the exception reports PropertyGet
                // or PropertySet as the failed access.
                if( (this.ocx == null)){
                    throw new InvalidActiveXStateException("dirty",ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.dirty;
            }
            set
            {
                if((this.ocx == null)){
                    throw new InvalidActiveXStateException("dirty",ActiveXInvokeKind.PropertySet);
                }
                this.ocx.dirty = value;
            }
        }


        /// <summary>
        /// The three arguments go to the control unchanged, with no checking in this wrapper.
        /// </summary>
        public virtual void setXml(Object pProjectDisp, String connectionName, String xml) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("setXml",ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.setXml(pProjectDisp, connectionName, xml);
        }


        public virtual String getXml() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("getXml",ActiveXInvokeKind.MethodInvoke);
            }
            string returnItem = this.ocx.getXml();
            return returnItem;
        }


        /// <summary>
        /// The count comes straight from the control; this wrapper neither caches it nor uses it to
        /// check mode numbers.
        /// </summary>
        public virtual int getModeCount() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("getModeCount",ActiveXInvokeKind.MethodInvoke);
            }
            int returnItem = this.ocx.getModeCount();
            return returnItem;
        }


        /// <summary>
        /// The same mode number is taken by activateMode and activateEditMode, and none of them
        /// checks it against getModeCount here.
        /// </summary>
        public virtual String getModeCaption(int mode) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("getModeCaption",ActiveXInvokeKind.MethodInvoke);
            }
            string returnItem = this.ocx.getModeCaption(mode);
            return returnItem;
        }


        /// <summary>
        /// The boolean result is the control's own answer and is returned as is.
        /// </summary>
        public virtual bool activateMode(int mode) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("activateMode",ActiveXInvokeKind.MethodInvoke);
            }
            bool returnItem = this.ocx.activateMode(mode);
            return returnItem;
        }


        public virtual void activateEditMode(int mode) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("activateEditMode",ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.activateEditMode(mode);
        }


        /// <summary>
        /// queryCommand and executeCommand take the same command enum, so a caller can test a
        /// command before executing it.
        /// </summary>
        public virtual bool queryCommand(CCVQBCMDID cmd) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("queryCommand",ActiveXInvokeKind.MethodInvoke);
            }
            bool returnItem = this.ocx.queryCommand(cmd);
            return returnItem;
        }


        public virtual bool executeCommand(CCVQBCMDID cmd, String param) {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("executeCommand",ActiveXInvokeKind.MethodInvoke);
            }
            bool returnItem = this.ocx.executeCommand(cmd, param);
            return returnItem;
        }


        /// <summary>
        /// The integer is returned without interpretation.
        /// </summary>
        public virtual int applyFocus() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("applyFocus",ActiveXInvokeKind.MethodInvoke);
            }
            int returnItem = this.ocx.applyFocus();
            return returnItem;
        }


        /// <summary>
        /// The control's dirty property is not read or reset here.
        /// </summary>
        public virtual void save() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("save",ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.save();
        }


        public virtual void showTableDialog() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("showTableDialog",ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.showTableDialog();
        }


        /// <summary>
        /// The string is whatever the control reports, returned directly.
        /// </summary>
        public virtual String getConnection() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("getConnection",ActiveXInvokeKind.MethodInvoke);
            }
            string returnItem = this.ocx.getConnection();
            return returnItem;
        }


        public virtual int getMode() {
            if( (this.ocx == null)){
                throw new InvalidActiveXStateException("getMode",ActiveXInvokeKind.MethodInvoke);
            }
            int returnItem = this.ocx.getMode();
            return returnItem;
        }

        /// <summary>
        /// wire the events
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                // The sink keeps a reference back to this host control.
                this.eventMulticaster = new AxCCVQBEventMulticaster(this);
                // Registering the sink needs ocx to be set already; if it is null or the
                // registration fails, the exception is discarded and cookie stays null.
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(CCVQBLib._DCCVQBEvents));
            }
            catch(Exception){}
        }

        /// <summary>
        /// disconnect the events
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie is null here, and the resulting exception is
                // discarded by the catch below.
                this.cookie.Disconnect();
            }
            catch(Exception){}
        }

        /// <summary>
        /// get the ocx interface
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If the cast fails, the exception is discarded and ocx stays null, so every
                // wrapper member then throws InvalidActiveXStateException.
                this.ocx = (CCVQBLib._DCCVQB) this.GetOcx();
            }
            catch(Exception){}
        }
    }

    /// <summary>
    /// Handles wiring events to the control.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCCVQBEventMulticaster: _DCCVQBEvents
    {
        /// <summary>
        /// The host control that this sink was created for.
        /// </summary>
        private AxCCVQB parent;

        /// <summary>
        /// constructor
        /// </summary>
        public AxCCVQBEventMulticaster(AxCCVQB parent)
        {
            this.parent = parent;
        }
    }


}
