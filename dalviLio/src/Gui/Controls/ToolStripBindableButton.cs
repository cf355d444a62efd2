namespace dalviLio.Gui.Controls
{
    /// <summary>
    /// Provádí možnost databindingu obsahu toolstrip buttonu
    /// </summary>
    public class ToolStripBindableButton : System.Windows.Forms.ToolStripButton, System.Windows.Forms.IBindableComponent
    {
        /// <summary>
        /// ToolStripButton is not a Control and has no bindings of its own; these two fields back
        /// IBindableComponent.
        /// </summary>
        private System.Windows.Forms.ControlBindingsCollection dataBindings = null;
        private System.Windows.Forms.BindingContext bindingContext = null;

        /// <summary>
        /// Inicializuje sadu vazeb pro tento ovládací prvek
        /// </summary>
        public System.Windows.Forms.ControlBindingsCollection DataBindings
        {
            get
            {
                if (this.dataBindings == null)
                {
                    // The collection is created on first access and then reused, owned by this
                    // button.
                    this.dataBindings = new System.Windows.Forms.ControlBindingsCollection(this);
                }
                return this.dataBindings;
            }
        }

        /// <summary>
        /// Vytvoří kontext provozování daného objektu v aplikaci.
        /// </summary>
        /// <returns>Kontext provozování objektu v aplikaci.</returns>
        public System.Windows.Forms.BindingContext BindingContext 
        {
            get
            {
                if (this.bindingContext == null)
                {
                    // Without an assigned context the button gets its own, separate from the
                    // form's; assign the form's context to share its currency managers.
                    this.bindingContext = new System.Windows.Forms.BindingContext();
                }
                return this.bindingContext;
            }

            set
            {
                this.bindingContext = value;
            }

        }
    }
}
