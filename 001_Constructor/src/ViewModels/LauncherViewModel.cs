/*
 * Lists saved project headers for the launcher, searchable by name, user, id and description. It
 * also keeps a new-project header prefilled from the last user, URL and email in UserConfig.
 * Loading opens a project by its id. Creating one writes the entered contact details back to
 * UserConfig and saves them for next time.
 */
using System.ComponentModel;
using System.Linq;
using Constructor.Projects;
using System.Collections.ObjectModel;


namespace Constructor.ViewModels
{
    public class LauncherViewModel
    {
        public ObservableCollection<ProjectHeader> Headers { get; }
        public ICollectionView HeadersSource => System.Windows.Data.CollectionViewSource.GetDefaultView(Headers);

        public ProjectHeader NewHeader { get; }
        public SourceController SourceController { get; }
        public RelayCommand CreateProject { get; }
        public RelayCommand<ProjectHeader> LoadProject { get; }

        public LauncherViewModel()
        {
            // In the designer, no headers are read from disk, so the view can render without
            // project files.
            var headers = LicenseManager.UsageMode == LicenseUsageMode.Designtime
                ? Enumerable.Empty<ProjectHeader>() 
                : ProjectHeader.LoadAll();

            Headers = new ObservableCollection<ProjectHeader>(headers);
            NewHeader = new ProjectHeader
            {
                User = (string)UserConfig.I["LastUser"],
                ContactUrl = (string)UserConfig.I["LastUrl"],
                ContactEmail = (string)UserConfig.I["LastEmail"]
            };
            SourceController = new SourceController
            {
                CollectionView = HeadersSource,
                GetSearchStrings = arg =>
                {
                    var vm = (ProjectHeader)arg;
                    return new[] { vm.Name, vm.User, vm.Id, vm.Description };
                }
            };
            SourceController.ApplyFilters();
            LoadProject = new RelayCommand<ProjectHeader>(header => Project.Load(header.Id));
            // Creation is enabled only when both the user and the name are non-empty, for example
            // user "user1" and name "Pets".
            CreateProject = new RelayCommand(CreateProject_Execute, () => !string.IsNullOrEmpty(NewHeader.User) && !string.IsNullOrEmpty(NewHeader.Name));
        }

        private void CreateProject_Execute()
        {
            Project.Create(NewHeader);
            UserConfig.I["LastUser"] = NewHeader.User;
            UserConfig.I["LastUrl"] = NewHeader.ContactUrl;
            UserConfig.I["LastEmail"] = NewHeader.ContactEmail;
            UserConfig.I.Save();
        }
    }
}
