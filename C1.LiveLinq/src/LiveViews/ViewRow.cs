/*
 * Represents one row of a live view: it wraps an item and exposes the item's properties by
 * ordinal, name or descriptor through a swappable state object. Reads and writes go to
 * CurrentState. The unmodified state reads the item directly and wraps each write in its own edit.
 * The modified and new states apply values through per-property slots, and the detached state
 * refuses writes. SetState runs leave, dispose and enter hooks around each transition and raises
 * RowStateChanged. Editing pins the row, pins reach parent rows along the source chain, and losing
 * the last pin raises RowUnpinning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using C1.LiveLinq.Collections;
using C1.LiveLinq.Threading;
using C1.LiveLinq.Utils;

namespace C1.LiveLinq.LiveViews
{
  public abstract class ViewRow : IndexableObject, ICustomTypeDescriptor, IEditableObject, IDeferrable, IRowEquality, IDataErrorInfo
  {
    /// <summary>
    /// State after a delete. Reads still show the item through the shared unmodified state, edits
    /// are ignored or refused, and a second delete throws.
    /// </summary>
    internal class DetachedRowState : RowStateBase
    {
      public override ViewRowState State { get { return ViewRowState.Detached; } }

      internal override bool IsEditable { get { return false; } }

      public DetachedRowState(ViewRow row) : base(row)
      {
      }

      /// <summary>
      /// With throwOnFailure false (the IEditableObject path) this does nothing at all.
      /// </summary>
      public override void EnterEdit(bool throwOnFailure)
      {
        if (throwOnFailure)
          throw new InvalidOperationException(EMLiveViews.Row_IsDetached);
      }

      public override void CommitEdit() { }

      public override void RollbackEdit() { }

      public override void DeleteRow()
      {
        throw new InvalidOperationException(EMLiveViews.Row_IsAlreadyDetached);
      }

      public override object this[ViewRowPropertyDescriptor2 property]
      {
        get { return row2.unmodifiedState[property]; }
        set { throw new InvalidOperationException(EMLiveViews.Row_IsDetached); }
      }

      public override RowStateBase CreateForRow(ViewRow row)
      {
        return new DetachedRowState(row);
      }
    }

    /// <summary>
    /// Default state. Reads go straight through each property accessor on the item, and a write is
    /// turned into a one-property edit.
    /// </summary>
    private class UnmodifiedRowState : RowStateBase
    {
      public override ViewRowState State { get { return ViewRowState.Unmodified; } }

      public UnmodifiedRowState(ViewRow row) : base(row)
      {
      }

      public override object this[ViewRowPropertyDescriptor2 property]
      {
        get { return property.PropertyAccessor.GetValue(row2.ValueInternal); }
        set
        {
          // BeginEdit moves the row into the modified state. EndEdit runs in finally, so the row
          // leaves that state whether or not the write succeeded.
          row2.BeginEdit();
          try
          {
            // The cast picks the descriptor indexer, which skips an equal value and routes the
            // write to the state that is now current.
            row2[(PropertyDescriptor)property] = value;
          }
          finally
          {
            row2.EndEdit();
          }
        }
      }

      public override void EnterEdit(bool throwOnFailure)
      {
        if(!Implementation.CanEdit)
        {
          if(throwOnFailure)
            throw new InvalidOperationException(EMLiveViews.Row_IsNotUpdatable);
          return;
        }

        // Transition goes through SetState, which calls the modified state's OnStateEntered:
        // editable targets get BeginEdit and the row is pinned.
        this.Transition(new ModifiedRowState(this.row2));
      }

      public override void CommitEdit() { }

      public override void RollbackEdit() { }

      public override RowStateBase CreateForRow(ViewRow row)
      {
        return new UnmodifiedRowState(row); 
      }
    }

    /// <summary>
    /// Active edit. Each public property gets a slot. Immediate slots write the source at once and
    /// remember the original value for cancel. Deferred slots hold the edit and write it only on
    /// commit.
    /// </summary>
    internal class ModifiedRowState : RowStateBase, IDisposable
    {
      private Dictionary<ViewRowPropertyDescriptor2, PropertySlot> propertySlots;
      private HashSet<IEditableObject> editableItems;
      private ITransaction transaction;
      private bool isRollingBack;
      internal IDisposable pinScope;

      public override ViewRowState State { get { return ViewRowState.Modified; } }

      public ModifiedRowState(ViewRow row) : base(row)
      {
        // ImmediateUpdate on each descriptor decides which slot kind that property uses.
        this.propertySlots = Implementation.PublicProperties.Cast<ViewRowPropertyDescriptor2>().ToDictionary(p => p, p =>
          p.ImmediateUpdate
            ? (PropertySlot)new ImmediatePropertySlot(row, p)
            : new DeferredPropertySlot(row, p));
        // A set, so a target shared by several properties gets BeginEdit and EndEdit once.
        // Read-only slots have a null target, which OfType drops.
        this.editableItems = new HashSet<IEditableObject>(propertySlots.Values.Select(slot => slot.target).OfType<IEditableObject>());
        transaction = row.viewImpl.CreateOpTreeTransaction();
      }

      public override object this[ViewRowPropertyDescriptor2 property]
      {
        get { return propertySlots[property].PendingValue; }
        set
        {
          if(row2.ValueInternal == null)
            throw new NullReferenceException();

          // Each write runs inside a scope of the view's transaction, which is created together
          // with this state.
          using(transaction.Scope())
            propertySlots[property].PendingValue = value;
        }
      }

      public override void EnterEdit(bool throwOnFailure) { }

      public override void CommitEdit() { FinishEdit(false); }

      public override void RollbackEdit() { FinishEdit(true); }

      /// <summary>
      /// Shared by commit and rollback. Slots first write back their values, then editable targets
      /// are ended or cancelled, then one change notice goes out and the row returns to unmodified,
      /// which releases the pin.
      /// </summary>
      private void FinishEdit(bool cancel)
      {
        // A call back into commit or rollback while the targets are being ended or cancelled
        // returns here at once.
        if(isRollingBack)
          return;

        foreach(var slot in propertySlots.Values)
          slot.Revert(cancel);

        isRollingBack = true;
        try
        {
          foreach(var editable in editableItems)
            if(cancel)
              editable.CancelEdit();
            else
              editable.EndEdit();
        }
        finally
        {
          isRollingBack = false;
        }

        // Sends one notice with a null property name instead of one notice per property.
        row2.NotifyPropertyChanged(null);
        // SetState then calls this state's OnStateLeaving, which disposes the pin scope.
        row2.ResetToUnmodified();
      }

      internal override void OnStateEntered()
      {
        foreach(var editable in editableItems)
          editable.BeginEdit();

        // The pin lasts for the whole edit and is released in OnStateLeaving.
        pinScope = row2.PinRow();
      }

      internal override void OnStateLeaving()
      {
        pinScope.Dispose();
      }

      public override RowStateBase CreateForRow(ViewRow row)
      {
        return new ModifiedRowState(row);
      }

      /// <summary>
      /// One property's edit. For a writable property the constructor walks the SourceProperty
      /// chain of UpdaterProperty and moves to the source row once per link, so writes land on the
      /// item that owns the property. Example: if UpdaterProperty has one source link, the target
      /// is the source row's item and the descriptor is that link's Descriptor. For a read-only
      /// property, target and descriptor stay null.
      /// </summary>
      private abstract class PropertySlot
      {
        private ViewRow row3;
        private ViewRowPropertyDescriptor2 property;

        internal readonly object target;
        internal readonly PropertyDescriptor descriptor;

        protected PropertySlot(ViewRow row, ViewRowPropertyDescriptor2 property)
        {
          this.row3 = row;
          this.property = property;

          if(IsWritable)
          {
            var targetRow = row;
            var sourceProperty = property.UpdaterProperty;

            for(; sourceProperty.SourceProperty != null; sourceProperty = sourceProperty.SourceProperty)
              targetRow = targetRow.GetSourceRow();

            target = targetRow.ValueInternal;
            descriptor = sourceProperty.Descriptor;
          }
        }

        public abstract void Revert(bool cancel);

        public bool IsWritable { get { return !property.IsReadOnly; } }

        /// <summary>
        /// Reads and writes the resolved target, so it only works for writable slots.
        /// </summary>
        protected object Value2
        {
          get { return descriptor.GetValue(target); }
          set { descriptor.SetValue(target, value); }
        }

        public virtual object PendingValue
        {
          // By default this shows the view property's current value on this row's item and ignores
          // writes.
          get { return property.PropertyAccessor.GetValue(row3.ValueInternal); }
          set { }
        }
      }

      /// <summary>
      /// The original value is captured when the edit starts. It is written back only on cancel,
      /// and only if it differs from the current value.
      /// </summary>
      private class ImmediatePropertySlot : PropertySlot
      {
        private object originalValue;

        public ImmediatePropertySlot(ViewRow row, ViewRowPropertyDescriptor2 property) : base(row, property)
        {
          if(IsWritable)
            originalValue = Value2;
        }

        public override object PendingValue
        {
          get { return base.PendingValue; }
          set
          {
            Value2 = value;
          }
        }

        public override void Revert(bool cancel)
        {
          if(cancel && !object.Equals(Value2, originalValue))
            Value2 = originalValue;
        }
      }

      /// <summary>
      /// Nothing reaches the target until commit, so a cancel just drops the held value. Once a
      /// value is set, reads return it.
      /// </summary>
      private class DeferredPropertySlot : PropertySlot
      {
        private object editedValue;
        private bool hasEdit;

        public DeferredPropertySlot(ViewRow row, ViewRowPropertyDescriptor2 property) : base(row, property)
        {
        }

        public override object PendingValue
        {
          get
          {
            if(!hasEdit)
              return base.PendingValue;

            return editedValue;
          }
          set
          {
            editedValue = value;
            hasEdit = true;
          }
        }

        public override void Revert(bool cancel)
        {
          if(!cancel && hasEdit)
            Value2 = editedValue;
        }
      }
    }

    /// <summary>
    /// Edit state for a row that was just added. Cancel and delete both run onCancel, at most once,
    /// and end by removing the row.
    /// </summary>
    internal class NewRowState : ModifiedRowState
    {
      private Action onAccept;
      private Action onCancel;

      public override ViewRowState State { get { return ViewRowState.New; } }

      public NewRowState(ViewRow row, Action onAccept, Action onCancel) : base(row)
      {
        this.onAccept = onAccept;
        this.onCancel = onCancel;
      }

      public override void CommitEdit()
      {
        if(onAccept != null)
          onAccept();

        // onAccept can move the row to another state. In that case the normal commit is skipped.
        if(row2.CurrentState == this)
          base.CommitEdit();
      }

      public override void RollbackEdit()
      {
        base.RollbackEdit();

        InvokeCleanup();

        // A cancelled new row is removed, unless the cleanup has already changed its state.
        // The base rollback has already left this state and released its pin.
        if(row2.CurrentState == row2.unmodifiedState)
          base.DeleteRow();
      }

      public override void DeleteRow()
      {
        InvokeCleanup();

        // The pin taken on entering this state is released before the row is deleted and detached.
        pinScope.Dispose();
        
        base.DeleteRow();
      }

      /// <summary>
      /// onCancel is cleared after its first call, so a rollback followed by a delete runs it only
      /// once.
      /// </summary>
      private void InvokeCleanup()
      {
        if(onCancel != null)
        {
          onCancel();
          onCancel = null;
        }
      }
    }

    /// <summary>
    /// Acts exactly like the unmodified state. Only its type differs, which IsShadowState tests and
    /// which lets SetState switch between the two.
    /// </summary>
    private class ShadowRowState : UnmodifiedRowState
    {
      public ShadowRowState(ViewRow row) : base(row)
      {
      }
    }

    internal abstract class RowStateBase : IDisposable
    {
      public readonly ViewRow row2;

      public abstract ViewRowState State { get; }

      public abstract object this[ViewRowPropertyDescriptor2 property] { get; set; }

      public abstract void EnterEdit(bool throwOnFailure);

      public abstract void CommitEdit();

      public abstract void RollbackEdit();

      public abstract RowStateBase CreateForRow(ViewRow row);

      internal virtual bool IsEditable { get { return true; } }

      protected ViewImpl Implementation { get { return row2.viewImpl; } }

      protected PropertyDescriptorCollection Properties { get { return Implementation.Properties; } }

      /// <summary>
      /// Set to false only for the row's shared unmodified state, which is reused and so must not
      /// be disposed on leave.
      /// </summary>
      public bool ShouldDispose = true;

      public RowStateBase(ViewRow row)
      {
        this.row2 = row;
      }

      protected void Transition(RowStateBase newState)
      {
        row2.SetState(newState);
      }

      internal virtual void OnStateEntered() { }

      internal virtual void OnStateLeaving() { }

      /// <summary>
      /// Compares runtime types, so SetState ignores a move to another instance of the current
      /// class. For example, ResetToUnmodified on an unmodified row does nothing.
      /// </summary>
      public virtual bool IsSameKind(RowStateBase other)
      {
        return other.GetType() == GetType();
      }

      public virtual void Dispose() { }

      /// <summary>
      /// Removes the row from the view, calls Maintain, then detaches the row so that later edits
      /// are refused.
      /// </summary>
      public virtual void DeleteRow()
      {
        Implementation.Delete(row2);
        Implementation.Maintain(false);
        row2.Detach();
      }
    }

    private readonly RowStateBase unmodifiedState;
    internal readonly ViewImpl viewImpl;
    private object item;
    internal byte flags;
    private RowStateBase currentState;
    /// <summary>
    /// Stays above zero while the row is deferred. While it is, PropertyChanged subscriptions do
    /// not change the view's listener count.
    /// </summary>
    private int suspendCount;
    /// <summary>
    /// Set while a notice is being forwarded to the item, so the item's echo back is dropped.
    /// </summary>
    internal bool isNotifying;
    
    internal abstract ViewRow GetSourceRow();
    internal bool IsShadowState { get { return CurrentState is ShadowRowState; } }

    internal void EnterShadowState()
    {
      SetState(new ShadowRowState(this));
    }

    internal ViewRowPropertyDescriptorCollection PropertyDescriptors { get { return viewImpl.Properties; } }

    public View View { get { return viewImpl.Wrapper; } }

    /// <summary>
    /// Keeps the IViewRowItem back-link consistent. The old item is released only if it points at
    /// this row. The new item is claimed only if it has no row yet, so an item owned by another row
    /// keeps that owner.
    /// </summary>
    internal virtual void SetItem(object value)
    {
      var rowItem = item as IViewRowItem;
      if(rowItem != null && rowItem.GetRow() == this)
        rowItem.SetRow(null);

      item = value;

      rowItem = item as IViewRowItem;
      if(rowItem != null && rowItem.GetRow() == null)
        rowItem.SetRow(this);
    }

    /// <summary>
    /// Public readers call Maintain(false) first. Internal code uses ValueInternal or GetItem,
    /// which skip that call.
    /// </summary>
    public object Value
    {
      get
      {
        viewImpl.Maintain(false);

        return ValueInternal;
      }
    }

    internal virtual object ValueInternal
    {
      get { return item; }
      set
      {
        // Equality is object.Equals, so an equal but distinct item is neither stored nor
        // announced.
        if (object.Equals(item, value))
          return;

        SetItem(value);
        OnPropertyChanged("Value");
      }
    }

    internal object GetItem()
    {
      return item;
    }

    public object Tag { get; set; }

    /// <summary>
    /// Values come in property order and are read through the current state, so a row being edited
    /// returns its pending values.
    /// </summary>
    internal object[] GetValues()
    {
      viewImpl.Maintain(false);

      var values = new object[viewImpl.Properties.Count];

      for(int i = 0; i < values.Length; i++)
        values[i] = this[viewImpl.Properties[i]];

      return values;
    }

    internal RowStateBase CurrentState
    {
      get { return currentState; }
      private set { currentState = value; }
    }
    
    public ViewRowState RowState
    {
      get
      {
        viewImpl.Maintain(false);
        
        return InternalRowState;
      }
    }

    internal ViewRowState InternalRowState
    {
      get { return CurrentState.State; }
    }

    /// <summary>
    /// A move to a state of the same class returns early and fires nothing. Otherwise the new state
    /// is installed before the old one's OnStateLeaving runs. Then the old state is disposed unless
    /// it is shared, the new one is entered, and RowStateChanged is raised.
    /// </summary>
    internal virtual void SetState(RowStateBase newState)
    {
      var oldState = CurrentState;
      
      if (oldState != null && oldState.IsSameKind(newState))
        return;

      CurrentState = newState;

      if (oldState != null)
      {
        oldState.OnStateLeaving();
        
        if (oldState.ShouldDispose)
          oldState.Dispose();
      }
      
      if (CurrentState != null)
        CurrentState.OnStateEntered();

      if(RowStateChanged != null)
        RowStateChanged(this, EventArgs.Empty);
    }

    internal event EventHandler RowStateChanged;

    internal void Detach()
    {
      SetState(new DetachedRowState(this));
    }

    internal void ResetToUnmodified()
    {
      // Detached rows are not editable, so they stay detached even if a commit or rollback
      // finishes later.
      if(CurrentState == null || CurrentState.IsEditable)
        SetState(unmodifiedState);
    }

    internal virtual object LinkedItem { get { return null; } }
    internal virtual object LinkedValue { get { return null; } }

    internal virtual bool RowEquals(ViewRow other)
    {
      return object.Equals(ValueInternal, other.ValueInternal);
    }

    bool IRowEquality.RowEquals(object other)
    {
      var otherRow = other as ViewRow;

      return otherRow != null && RowEquals(otherRow);
    }

    internal readonly RowPinningState pinning = new RowPinningState();

    /// <summary>
    /// The shared unmodified state is made current before the item is attached, so CurrentState is
    /// set from then on.
    /// </summary>
    internal ViewRow(ViewImpl wrapper, object value)
    {
      viewImpl = wrapper;
      unmodifiedState = new UnmodifiedRowState(this) { ShouldDispose = false };
      
      SetState(unmodifiedState);
      SetItem(value);
    }

    /// <summary>
    /// Only this library's descriptors are accepted. If the descriptor at that ordinal in this view
    /// is a different object, the property is looked up again by name; Find yields null when no
    /// such name exists.
    /// </summary>
    private ViewRowPropertyDescriptor2 ToRowProperty(PropertyDescriptor pd)
    {
      var prop = pd as ViewRowPropertyDescriptor2;

      if(prop == null)
        throw new ArgumentException(StringExtensions.InvariantFormat(EMLiveViews.Meta_ForeignPropertyDescriptor, pd));

      if (viewImpl.Properties[prop.Ordinal] != pd)
        prop = (ViewRowPropertyDescriptor2)viewImpl.Properties.Find(pd.Name, false);

      return prop;
    }

    internal object GetValue(PropertyDescriptor property)
    {
      return CurrentState[ToRowProperty(property)];
    }

    internal void SetPropertyValue(PropertyDescriptor property, object value)
    {
      var prop = ToRowProperty(property);

      if (prop.IsReadOnly)
        throw new InvalidOperationException(StringExtensions.InvariantFormat(EMCommon.Property_IsReadOnly, property.Name));
      
      CurrentState[prop] = value;
    }

    public object this[int propertyOrdinal]
    {
      get
      {
        viewImpl.Maintain(false);

        return GetValue(PropertyDescriptors[propertyOrdinal]);
      }
      set { SetPropertyValue(PropertyDescriptors[propertyOrdinal], value); }
    }

    private PropertyDescriptor FindPropertyDescriptor(string propertyName)
    {
      var result = PropertyDescriptors[propertyName];

      if (result == null)
        throw new ArgumentException(StringExtensions.InvariantFormat(EMLiveViews.Meta_PropertyNotFound, propertyName, viewImpl.ItemType));

      return result;
    }

    public object this[string propertyName]
    {
      get
      {
        viewImpl.Maintain(false);

        return GetValue(FindPropertyDescriptor(propertyName));
      }
      set
      {
        SetPropertyValue(FindPropertyDescriptor(propertyName), value);
      }
    }

    /// <summary>
    /// Skips the write when the current value already equals the new one, so an unchanged value
    /// starts no edit from the unmodified state.
    /// </summary>
    internal object this[PropertyDescriptor propertyDescriptor]
    {
      get { return GetValue(propertyDescriptor); }
      set 
      {
        if (object.Equals(this[propertyDescriptor], value))
          return;

        SetPropertyValue(propertyDescriptor, value); 
      }
    }

    private bool CheckEditable(bool canEdit, bool throwOnFailure)
    {
      if (canEdit) return true;

      if (throwOnFailure)
        throw new InvalidOperationException(EMLiveViews.Row_IsNotUpdatable);

      return false;
    }

    public void BeginEdit()
    {
      this.BeginEditInternal(true);
    }

    private void BeginEditInternal(bool throwOnFailure)
    {
      // The view's CanEdit decides whether to throw. Once it passes, EnterEdit gets the same
      // choice, so a state that cannot edit throws only when the caller asked for it.
      if (CheckEditable(viewImpl.CanEdit, throwOnFailure))
        CurrentState.EnterEdit(throwOnFailure);
    }

    public virtual void EndEdit()
    {
      CurrentState.CommitEdit();
    }

    public virtual void CancelEdit()
    {
      CurrentState.RollbackEdit();
    }

    /// <summary>
    /// CanDelete is checked with throwing on. After that the current state decides the rest: a
    /// detached row throws, and a new row runs its cleanup first.
    /// </summary>
    public virtual void Delete()
    {
      CheckEditable(viewImpl.CanDelete, true);

      CurrentState.DeleteRow();
    }

    /// <summary>
    /// Defer calls nest through a counter.
    /// </summary>
    void IDeferrable.BeginDefer()
    {
      suspendCount++;
    }

    void IDeferrable.EndDefer()
    {
      suspendCount--;
    }

    private void UpdateListenerCount(Delegate value, bool increase)
    {
      if (suspendCount > 0)
        return;

      if (increase)
        viewImpl.IncreaseListenerCount(value);
      else
        viewImpl.DecreaseListenerCount(value);
    }

    /// <summary>
    /// Uses the one-based position of the item in the view: index 0 gives "ViewRow1", and an item
    /// that is not found gives "ViewRow0". ViewCount is raised during the lookup and restored in
    /// finally.
    /// </summary>
    public override string ToString()
    {
      View.ViewCount++;
      try
      {
        return "ViewRow" + (((IList) viewImpl.Wrapper).IndexOf(Value) + 1);
      }
      finally
      {
        View.ViewCount--;
      }
    }

    #region IEditableObject Members

    /// <summary>
    /// Never throws here, so a row that cannot be edited turns this into a no-op.
    /// </summary>
    void IEditableObject.BeginEdit()
    {
      BeginEditInternal(false);
    }

    void IEditableObject.CancelEdit()
    {
      CancelEditInternal();
    }

    internal virtual void CancelEditInternal()
    {
      CancelEdit();
    }

    void IEditableObject.EndEdit()
    {
      EndEditInternal();
    }
    internal virtual void EndEditInternal()
    {
      EndEdit();
    }

    #endregion

    #region IDataErrorInfo Members

    /// <summary>
    /// Errors come from the item when it implements IDataErrorInfo, and are null otherwise.
    /// </summary>
    string IDataErrorInfo.Error
    {
      get 
      {
        var supporter = ValueInternal as IDataErrorInfo;

        return supporter == null ? null : supporter.Error;
      }
    }

    string IDataErrorInfo.this[string columnName]
    {
      get 
      {
        var supporter = ValueInternal as IDataErrorInfo;

        return supporter == null ? null : supporter[columnName];
      }
    }

    #endregion

    #region ICustomTypeDescriptor Members

    /// <summary>
    /// The row describes itself with the item type's attributes and name, the view's properties and
    /// no events.
    /// </summary>
    AttributeCollection ICustomTypeDescriptor.GetAttributes()
    {
      return TypeDescriptor.GetAttributes(viewImpl.ItemType);
    }

    string ICustomTypeDescriptor.GetClassName()
    {
      return viewImpl.ItemType.Name;
    }

    string ICustomTypeDescriptor.GetComponentName()
    {
      return null;
    }

    TypeConverter ICustomTypeDescriptor.GetConverter()
    {
      return null;
    }

    EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
    {
      return null;
    }

    PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
    {
      return viewImpl.DefaultPublicProperty;
    }

    object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
    {
      return null;
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
    {
      return EventDescriptorCollection.Empty;
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
    {
      return EventDescriptorCollection.Empty;
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
    {
      return PropertyDescriptors;
    }

    /// <summary>
    /// The attribute filter is ignored, so every view property is returned.
    /// </summary>
    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
    {
      return PropertyDescriptors;
    }

    /// <summary>
    /// The row owns every property, so writes made through a descriptor go through the row and its
    /// states.
    /// </summary>
    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }
    #endregion

    /// <summary>
    /// Each add or remove also changes the view's listener count, except while the row is deferred.
    /// </summary>
    public override event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        base.PropertyChanged += value;
        UpdateListenerCount(value, true);
      }
      remove
      {
        base.PropertyChanged -= value;
        UpdateListenerCount(value, false);
      }
    }

    /// <summary>
    /// Runs through Trampoline.Current.EnsureRunning. After the row's own handlers, the notice goes
    /// on to the item if it is an IViewRowItem owned by this row. While that call runs, any further
    /// notice on this row is dropped.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      if(isNotifying)
        return;

      Trampoline.Current.EnsureRunning(()=>
      {
        base.OnPropertyChanged(propertyName);
        
        var viewRowItem = ValueInternal as IViewRowItem;

        if(viewRowItem != null && viewRowItem.GetRow() == this)
        {
          isNotifying = true;
          try
          {
            viewRowItem.OnPropertyChanged(propertyName);
          }
          finally
          {
            isNotifying = false;
          }
        }
      });
    }
    
    /// <summary>
    /// Subscribes without changing the view's listener count.
    /// </summary>
    internal void SubscribeBase(PropertyChangedEventHandler handler)
    {
      base.PropertyChanged += handler;
    }

    internal void UnsubscribeBase(PropertyChangedEventHandler handler)
    {
      base.PropertyChanged -= handler;
    }

    internal bool IsPinned { get { return pinning.IsPinned; } }
    internal bool IsPinnedGlobally { get { return pinning.IsReversePinned; } }

    /// <summary>
    /// Yields the source row, unless there is none or it is this row itself. Subclasses can
    /// override this to yield more.
    /// </summary>
    internal virtual IEnumerable<ViewRow> EnumerateParentChain()
    {
      var target = GetSourceRow();

      if(target != null && target != this)
        yield return target;
    }

    /// <summary>
    /// For a pinned row, this records the parent chain now and returns a scope. When the scope is
    /// disposed, pins move from parents that left the chain to parents that joined it. Example: old
    /// chain [A] and new chain [B] unpin A once and pin B once.
    /// </summary>
    internal IDisposable TrackPinnedChain()
    {
      if (!IsPinned)
        return Disposable.Empty;
      
      var oldTargets = this.EnumerateParentChain().ToList();

      return Disposable.Create(() =>
      {
        var newTargets = this.EnumerateParentChain().ToList();

        var removedTargets = oldTargets.Except(newTargets);
        var addedTargets = newTargets.Except(oldTargets);

        foreach(var target in removedTargets)
          target.AdjustPinCount(false);

        foreach(var target in addedTargets)
          target.AdjustPinCount(true);
      });
    }

    /// <summary>
    /// Parents are adjusted only when IsPinned flips, so a second pin on an already pinned row
    /// never reaches its parents. On unpinning, PinCount is held at -1 while parents and unpin
    /// handlers run, and reset to 0 in finally.
    /// </summary>
    private void AdjustPinCount(bool pin)
    {
      var wasPinned = IsPinned;

      if(pin)
        pinning.PinCount++;
      else
        pinning.PinCount--;

      if(IsPinned == wasPinned)
        return;

      bool newUnpinnedState = !IsPinned;

      if(newUnpinnedState)
        pinning.PinCount = -1;
      
      try
      {
        foreach(var target in EnumerateParentChain())
          target.AdjustPinCount(pin);

        if(newUnpinnedState)
        {
          RaiseRowUnpinning();
          viewImpl.Maintain(false);
        }
        else
        {
          OnPinnedChildrenChanged();
        }
      }
      finally
      {
        if(newUnpinnedState)
          pinning.PinCount = 0;
      }
    }

    /// <summary>
    /// Disposing the returned scope undoes this one pin.
    /// </summary>
    internal IDisposable PinRow()
    {
      AdjustPinCount(true);
      return Disposable.Create(() => AdjustPinCount(false));
    }

    internal virtual void OnPinnedChildrenChanged() { }

    /// <summary>
    /// The view is told before the RowUnpinning handlers run.
    /// </summary>
    internal virtual void RaiseRowUnpinning()
    {
      viewImpl.OnRowUnpinning(this);
      
      var handler = RowUnpinning;
      if(handler != null)
        handler(this, EventArgs.Empty);
    }

    internal event EventHandler RowUnpinning;
  }

  [Serializable]
  public class PropertyIsNotVirtualException : Exception
  {
    public PropertyInfo Property { get; private set; }
    public LambdaExpression Context { get; private set; }
    public Type ResultType { get; private set; }

    internal PropertyIsNotVirtualException(PropertyInfo property, LambdaExpression context, Type resultType)
    {
      this.Property = property;
      this.Context = context;
      this.ResultType = resultType;
    }

    public override string Message
    {
      // The message is built on each read, with "Unknown" in place of a null Context.
      get { return StringExtensions.InvariantFormat(EMLiveViews.ViewItemEnhancement_PropertyNotVirtual, Property, (object)Context ?? "Unknown", ResultType); }
    }

    protected PropertyIsNotVirtualException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  }
}
