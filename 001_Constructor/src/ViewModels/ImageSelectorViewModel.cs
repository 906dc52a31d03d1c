/*
 * Backs an image picker that offers stock PNGs from the subfolders of a base folder and custom
 * PNGs stored with the current project, and writes the chosen image into an object property.
 * Setting BaseDirectory lists its subfolders, and setting SelectedDirectory loads that folder's
 * PNGs into Images and builds a new search controller over them. Custom images are read when the
 * instance is created, and the import and delete commands then add to or remove from that list.
 * Picking a stock image copies its path into ImportPath, so the import command can turn it into a
 * custom image with the chosen effect. Property must be set before either select command runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Constructor.ImageTools;
using Constructor.Projects;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Microsoft.Win32;
using System.Collections.ObjectModel;

namespace Constructor.ViewModels
{
    public class ImageSelectorViewModel : ObservableObject
    {
        string baseDirectory;
        string selectedDirectory;
        ImageSelectorItem selectedImage;
        SourceController customSearchController;
        private List<string> directories;
        private List<ImageSelectorItem> images;
        private string importPath;
        private ObjectProp property;
        private SourceController searchController;
        private ImageSelectorItem selectedCustomImage;
        private ImageEffect selectedEffect;
        /// <summary>
        /// This initializer runs before the constructor, so the collection already exists when the
        /// constructor builds the custom search controller over its default view.
        /// </summary>
        private ObservableCollection<ImageSelectorItem> customImages = GetCustomImages();

        public string BaseDirectory
        {
            get => baseDirectory;
            set
            {
                if (string.Equals(baseDirectory, value, StringComparison.Ordinal)) return;
                baseDirectory = value;
                OnPropertyChanged(nameof(BaseDirectory));
                // Directory.GetDirectories returns full paths, and only the folder names are kept.
                // SelectedDirectory later joins a name back onto BaseDirectory. A folder that does
                // not exist makes this throw.
                Directories = Directory.GetDirectories(BaseDirectory).Select(Path.GetFileName).ToList();
            }
        }

        public RelayCommand Browse { get; }

        public ICollectionView CustomImageChoicesSource => System.Windows.Data.CollectionViewSource.GetDefaultView(CustomImages);

        public ObservableCollection<ImageSelectorItem> CustomImages
        {
            get => customImages;
            set
            {
                if (object.Equals(customImages, value)) return;
                customImages = value;
                // Both names are raised because the view is derived from the collection and must
                // be fetched again once the collection is replaced.
                OnPropertyChanged("CustomImageChoicesSource");
                OnPropertyChanged("CustomImages");
            }
        }

        public SourceController CustomSearchController
        {
            get => customSearchController;
            set
            {
                if (object.Equals(customSearchController, value)) return;
                customSearchController = value;
                OnPropertyChanged(nameof(CustomSearchController));
            }
        }

        public RelayCommand DeleteImage { get; }

        public List<string> Directories
        {
            get => directories;
            private set
            {
                if (object.Equals(directories, value)) return;
                directories = value;
                OnPropertyChanged(nameof(Directories));
            }
        }

        /// <summary>
        /// These are the choices passed to CustomImageManager.ImportImage. The first entry sets
        /// only a label and is the default picked in the constructor.
        /// </summary>
        public ImageEffect[] Effects { get; } = new ImageEffect[]
        {
            new ImageEffect{Label = "None"},
            new ImageEffect{Label = "Trait", FileSuffix = "_Trait", Size = 40},
            new ImageEffect{Label = "Buff Positive", FileSuffix = "_BuffPositive", Size = 40, HueFill = 190},
            new ImageEffect{Label = "Buff Negative", FileSuffix = "_BuffNegative", Size = 40, RemoveSaturation=true},
            new ImageEffect{Label = "Aspiration", FileSuffix = "_Aspiration", Size = 64, HueFill = 45},
            new ImageEffect{Label = "Queue", FileSuffix = "_Queue", Size = 24, RemoveSaturation=true},
            new ImageEffect{Label = "Medal Bronze", FileSuffix = "_MedalBronze", Size = 40, HueFill = 15},
            new ImageEffect{Label = "Medal Silver", FileSuffix = "_MedalSilver", Size = 40, RemoveSaturation=true},
            new ImageEffect{Label = "Medal Gold", FileSuffix = "_MedalGold", Size = 40, HueFill = 45 },
        };

        public List<ImageSelectorItem> Images
        {
            get => images;
            private set
            {
                if (object.Equals(images, value)) return;
                images = value;
                // ImagesSource is raised as well because it is computed from Images, so bindings
                // to it fetch the view for the new list.
                OnPropertyChanged(nameof(ImagesSource));
                OnPropertyChanged(nameof(Images));
            }
        }

        public ICollectionView ImagesSource => System.Windows.Data.CollectionViewSource.GetDefaultView(Images);

        public RelayCommand ImportImage { get; }

        public string ImportPath
        {
            get => importPath;
            set
            {
                if (string.Equals(importPath, value, StringComparison.Ordinal)) return;
                importPath = value;
                OnPropertyChanged(nameof(ImportPath));
            }
        }


        public ObjectProp Property
        {
            get => property;
            set
            {
                if (object.Equals(property, value)) return;
                property = value;
                OnPropertyChanged(nameof(Property));
            }
        }

        public SourceController SearchController
        {
            get => searchController;
            set
            {
                if (object.Equals(searchController, value)) return;
                searchController = value;
                OnPropertyChanged(nameof(SearchController));
            }
        }

        public RelayCommand SelectCustomImage { get; }

        public ImageSelectorItem SelectedCustomImage
        {
            get => selectedCustomImage;
            set
            {
                if (object.Equals(selectedCustomImage, value)) return;
                selectedCustomImage = value;
                OnPropertyChanged(nameof(SelectedCustomImage));
            }
        }

        public string SelectedDirectory
        {
            get => selectedDirectory;
            set
            {
                if (string.Equals(selectedDirectory, value, StringComparison.Ordinal)) return;
                selectedDirectory = value;
                OnPropertyChanged(nameof(SelectedDirectory));
                // A null folder clears the selection but leaves Images and SearchController as
                // they were, so they keep showing the last folder.
                if (selectedDirectory == null) return;
                // GetFiles searches only the folder itself, not its subfolders. For example,
                // BaseDirectory "C:\Icons" and folder "Traits" list the *.png files directly
                // inside "C:\Icons\Traits".
                Images = Directory.GetFiles(Path.Combine(BaseDirectory, selectedDirectory), "*.png").Select(ImageSelectorItem.CreateFromPath).ToList();
                // A new controller is built for each folder because Images, and so its view, is
                // replaced. Each item supplies its Name and Value as its search strings.
                SearchController = new SourceController
                {
                    CollectionView = ImagesSource,
                    GetSearchStrings = arg =>
                    {
                        var vm = (ImageSelectorItem) arg;
                        return new string[] {vm.Name, vm.Value };
                    }
                };
                SearchController.ApplyFilters();
            }
        }


        public ImageEffect SelectedEffect
        {
            get => selectedEffect;
            set
            {
                if (object.Equals(selectedEffect, value)) return;
                selectedEffect = value;
                OnPropertyChanged(nameof(SelectedEffect));
            }
        }

        public ImageSelectorItem SelectedImage
        {
            get => selectedImage;
            set
            {
                if (object.Equals(selectedImage, value)) return;
                selectedImage = value;
                OnPropertyChanged(nameof(SelectedImage));
                // Picking a stock image fills in the import path, so ImportImage can copy that
                // image into the project. Clearing the selection sets ImportPath to null.
                ImportPath = SelectedImage?.Path;
            }
        }

        public RelayCommand SelectImage { get; }

        public ImageSelectorViewModel()
        {
            // Stores the item's Value as the instance key string and its path for display. The
            // can-execute check guarantees SelectedImage is not null, and Property must already be
            // set.
            SelectImage = new RelayCommand(() =>
                {
                    Property.Value = new ImagePropValue() { InstanceKeyString = SelectedImage.Value, DisplayPath = SelectedImage.Path };
                },
                () => SelectedImage != null);

            Browse = new RelayCommand(() =>
            {
                // The dialog shows only PNG files. A cancelled dialog leaves ImportPath unchanged.
                var createDialog = new OpenFileDialog { Filter = "PNG Files|*.png" };
                var result = createDialog.ShowDialog();
                if (result == true)
                {
                    ImportPath = createDialog.FileName;
                }
            });

            DeleteImage = new RelayCommand(() =>
            {
                // The file is removed from the project store first, then its item is removed from
                // the list. Setting SelectedImage to null also empties ImportPath through its
                // setter.
                CustomImageManager.DeleteImage(SelectedCustomImage.Path, SelectedCustomImage.InstanceKey);
                CustomImages.Remove(SelectedCustomImage);
                SelectedImage = null;
            }, () => SelectedCustomImage != null);

            ImportImage = new RelayCommand(() =>
            {
                // A null result adds nothing, so a failed import leaves the list unchanged.
                // Otherwise the returned path becomes a new item.
                var p = CustomImageManager.ImportImage(ImportPath, SelectedEffect);
                if (p != null)
                {
                    CustomImages.Add(ImageSelectorItem.CreateFromPath(p));
                }
            });

            // Works like SelectImage, but takes the value and path from the custom list's
            // selection.
            SelectCustomImage = new RelayCommand(() => 
            {
                Property.Value = new ImagePropValue() { InstanceKeyString = SelectedCustomImage.Value, DisplayPath = SelectedCustomImage.Path };
            }, () => SelectedCustomImage != null);

            // This controller filters the custom images by name and value; SelectedDirectory builds
            // a separate one for each stock folder.
            CustomSearchController = new SourceController
            {
                CollectionView = CustomImageChoicesSource,
                GetSearchStrings = obj =>
                {
                    var instanceObj = (ImageSelectorItem) obj;
                    return new string[]
                    {
                        instanceObj.Name,
                        instanceObj.Value
                    };
                }
            };
            CustomSearchController.ApplyFilters();

            // Defaults to the "None" entry, so ImportImage gets an effect even when the user never
            // touches the picker.
            SelectedEffect = Effects[0];
        }

        /// <summary>
        /// Lists the PNG files in the current project's custom-images folder, found through
        /// Project.GetDirectoryName with the project id. It runs from a field initializer, so
        /// Project.I must be loaded before this view model is created.
        /// </summary>
        static ObservableCollection<ImageSelectorItem> GetCustomImages()
        {
            var res = new ObservableCollection<ImageSelectorItem>();
            foreach (var file in Directory.GetFiles(Project.GetDirectoryName(Project.I.Header.Id, CustomImageManager.CustomImagesDirectory), "*.png"))
                res.Add(ImageSelectorItem.CreateFromPath(file));
            return res;
        }
    }
}
