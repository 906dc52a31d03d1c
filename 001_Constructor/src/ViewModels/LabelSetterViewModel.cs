/*
 * Edits the label of an object with a settable label. Setting LabelledObject seeds NewLabel,
 * SetLabel writes it back, Reset tries clearing it, and both commands then raise CallClose.
 */
using System;
using Constructor.Interfaces;
using Constructor.PropertyNodes;

namespace Constructor.ViewModels
{
    public class LabelSetterViewModel
    {
        IHasSettableLabel labelledObject;

        public event Action CallClose;

        public IHasSettableLabel LabelledObject
        {
            get => labelledObject;
            set
            {
                labelledObject = value;
                NewLabel = LabelledObject.Label;
            }
        }

        public string NewLabel { get; set; }

        public RelayCommand Reset { get; set; }

        public RelayCommand SetLabel { get; set; }

        public LabelSetterViewModel()
        {
            SetLabel = new RelayCommand(() =>
            {
                LabelledObject.Label = NewLabel;
                CallClose?.Invoke();
            });
            Reset = new RelayCommand(() =>
            {
                // If the object still reads null after being cleared, the previous label is
                // restored. A non-null value it reports is kept.
                var oldLabel = LabelledObject.Label;
                LabelledObject.Label = null;
                if (LabelledObject.Label == null)
                    LabelledObject.Label = oldLabel;
                CallClose?.Invoke();
            });
        }
    }
}
