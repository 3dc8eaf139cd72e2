/*
 * Shows one picture item in an animated pop-up window, styled from the shared application
 * configuration, with optional zoom, form, audio and video controls. The constructor reads the
 * item and the configuration and sets colours, fonts, icons, shadows and layout. It then starts
 * the show storyboard and, depending on the player setting, opens a player by raising that
 * button's Click. Window_ContentRendered loads the media, may restart the process, and during a
 * slideshow starts a one-shot timer that hides the window; every close requested here goes through
 * the hide storyboard, and Window_Closing releases the media and unhooks the timers. One
 * MediaElement serves both audio and video: the visibility of the player buttons and of the
 * progression panel records which player is open, and a 100 ms timer keeps the time label, slider
 * and level bar in step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.IO;
using System.Windows.Threading;

namespace DalleLin
{
    public partial class frmElement : Window
    {

        private Storyboard _showWin;
        /// <summary>
        /// Both come from the window resources in the constructor; the hide storyboard's Completed
        /// handler is where Close is called, so the close button, click-to-close and the slideshow
        /// timer all close through it.
        /// </summary>
        private Storyboard _hideWin;

        /// <summary>
        /// Drives the player readouts; its interval is set in the constructor. showAudioPlayer,
        /// showVideoPlayer and the end of a slider drag start it, while a drag start and hiding a
        /// player stop it. Its IsEnabled state also tells timelineSlider_ValueChanged whether to
        /// show a drag preview.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timerAudioVideo = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Seeded from a new Guid's hash, giving each instance its own seed rather than a
        /// time-based one; it only feeds random values to the audio level bar.
        /// </summary>
        private Random _randomAudio = new Random(System.Guid.NewGuid().GetHashCode());
        /// <summary>
        /// Folder that media file names are combined with; the item constructor replaces this
        /// default with the configured categories path.
        /// </summary>
        private string _DalleLin = Path.Combine(@"C:\", "DalleLin");

        /// <summary>
        /// Last pointer position in window coordinates, kept by ElementWindow_MouseMove. Values
        /// below zero or beyond Width or Height mean the pointer is outside the window, which
        /// ElementWindow_MouseDown tests for.
        /// </summary>
        double _posX;
        double _posY;

        Config config;
        frmZoom frmZoom;
        frmFormulaire frmFormulaire;
        /// <summary>
        /// Kept so the zoom window can be opened on the same item.
        /// </summary>
        MainWindow.Picto _picto;

        /// <summary>
        /// True while media is meant to be playing; the tick handler moves the level bar only when
        /// it is set. Play and drag end set it; Pause, Stop and drag start clear it.
        /// </summary>
        bool _lectureEnCours;
        /// <summary>
        /// Set when Play is pressed in video mode and cleared when the audio player opens or
        /// closes. showVideoPlayer shows the media element at once only if it is set, and a slider
        /// drag skips its 300 ms wait when it is set.
        /// </summary>
        bool _videoEnCours;
        string cheminFichierAudio;
        string cheminFichierVideo;
        /// <summary>
        /// One-based form number, or null for no form; it picks both the form icon, Icones[n - 1],
        /// and the form name in btnFormulaire_Click.
        /// </summary>
        int? numeroFormulaire;

        /// <summary>
        /// One-shot slideshow timer, created only while a presentation runs; it can stay null,
        /// which Window_Closing checks.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer;

        /// <summary>
        /// Only builds the XAML tree; config, the storyboards and the media paths stay unset.
        /// </summary>
        public frmElement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the window for one item. All setup runs in one try block, so the first failure
        /// skips every later step, including the player start. Such a failure could be a missing
        /// configuration, an unparsable colour or a too short Icones list. The error is shown in a
        /// message tagged 01, and the window object is still created.
        /// </summary>
        public frmElement(MainWindow.Picto Picto)
        {
            InitializeComponent();

            try
            {
                // An Arabic UI culture flips the layout to right-to-left; the image shadow further
                // down makes the same test.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    this.FlowDirection = FlowDirection.RightToLeft;
                }

                _picto = Picto;

                this.Title = Picto.Nom;

                imgElement.Source = Picto.Image;
                cheminFichierAudio = Picto.Audio;
                cheminFichierVideo = Picto.Video;
                numeroFormulaire = Picto.Formulaire;

                // All player parts start hidden and the show methods reveal them. progression must
                // start Collapsed because its visibility is later read as "video player open".
                mediaPlayerBoutons.Visibility = Visibility.Collapsed;
                mediaPlayer.Visibility = Visibility.Collapsed;
                progression.Visibility = Visibility.Collapsed;
                progressAudioBarre.Visibility = Visibility.Collapsed;

                // Charger la configuration
                config = (Config)App.Current.Properties["config"];
                // The show methods resolve media file names against this folder.
                _DalleLin = config.Configuration.CheminCategories;

                // A path starting with a backslash is taken as relative to Images\Boutons under
                // the application folder, for example "\close.png" becomes "<app
                // folder>\Images\Boutons\close.png"; any other value is used as is. If no file
                // exists there, imgFermer keeps the source it already has.
                string cheminImageFermer = config.Configuration.Element.bouton_fermer_image;
                if (cheminImageFermer.StartsWith("\\"))
                {
                    cheminImageFermer = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Images\Boutons" + cheminImageFermer);
                }
                if (File.Exists(cheminImageFermer))
                {
                    imgFermer.Source = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri(cheminImageFermer, UriKind.Absolute));
                }

                // The toolbar button style gives these buttons the flat toolbar look instead of
                // the default button chrome.
                btnFermer.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                btnZoom.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                btnAudio.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                btnVideo.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                btnFormulaire.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;

                // With click-to-close on, any click closes the window (see
                // ElementWindow_MouseDown), so the close button is hidden. Hidden keeps its layout
                // space, unlike Collapsed.
                btnFermer.Visibility = (config.Configuration.FermerApercuParClique) ? Visibility.Hidden : Visibility.Visible;
                btnZoom.Visibility = (config.Configuration.AutoriserZoomElement) ? Visibility.Visible : Visibility.Hidden;

                // Récupérer les couleurs de la configuration
                Color cadre_couleur = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.cadre_couleur);
                // ColorConverter accepts colour names or #-hex strings and throws on anything
                // else, which ends the constructor's setup.
                Color cadre_fond = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.cadre_fond);
                Color titre_couleur = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.titre_couleur);
                Color titre_fond = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.titre_fond);
                Color description_couleur = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.description_couleur);
                Color description_fond1 = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.description_fond1);
                Color description_fond2 = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.description_fond2);
                Color couleur_bordure = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.couleur_bordure);

                Color lecteur_couleur = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.lecteur_couleur);
                Color lecteur_temps_couleur = (Color)ColorConverter.ConvertFromString(config.Configuration.Element.lecteur_temps_couleur);

                // Récupérer les images des boutons de visualisation (lecteur audio/vidéo, zoom, ...)
                ImageSource imageaudio = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[4].Chemin);
                // Icones is read at fixed positions: 4 audio, 5 video, 6 zoom, 9 play, 10 pause,
                // 11 stop, 12 full screen, so the list needs at least 13 entries.
                ImageSource imagevideo = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[5].Chemin);
                ImageSource imagezoom = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[6].Chemin);
                ImageSource imageHechec = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[7].Chemin);
                ImageSource imageHcontact = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[8].Chemin);
                ImageSource imageplayer_play = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[9].Chemin);
                ImageSource imageplayer_pause = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[10].Chemin);
                ImageSource imageplayer_stop = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[11].Chemin);
                ImageSource imageplayer_zoom = (ImageSource)(new ImageSourceConverter()).ConvertFromString(config.Configuration.Icones[12].Chemin);

                ImageBrush imagebrushaudio = new ImageBrush(imageaudio);
                ImageBrush imagebrushvideo = new ImageBrush(imagevideo);
                ImageBrush imagebrushzoom = new ImageBrush(imagezoom);
                ImageBrush imagebrushHechec = new ImageBrush(imageHechec);
                ImageBrush imagebrushHcontact = new ImageBrush(imageHcontact);
                ImageBrush imagebrushplayer_play = new ImageBrush(imageplayer_play);
                ImageBrush imagebrushplayer_pause = new ImageBrush(imageplayer_pause);
                ImageBrush imagebrushplayer_stop = new ImageBrush(imageplayer_stop);
                ImageBrush imagebrushplayer_zoom = new ImageBrush(imageplayer_zoom);

                // Récupérer les couleurs des boutons de visualisation (lecteur audio/vidéo, zoom, ...) (Utiliser pour colorer l'icone si elle est en noir et blanc)
                SolidColorBrush solidColorBrushaudio = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[4].Couleur));
                // An icon's colour picks how it is drawn in the branches below. Transparent puts
                // the picture unchanged into the button's image. Any other colour paints the
                // button background in that colour and uses the picture as the opacity mask, which
                // tints a single-colour icon.
                SolidColorBrush solidColorBrushvideo = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[5].Couleur));
                SolidColorBrush solidColorBrushzoom = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[6].Couleur));
                SolidColorBrush solidColorBrushHechec = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[7].Couleur));
                SolidColorBrush solidColorBrushHcontact = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[8].Couleur));
                SolidColorBrush solidColorBrushplayer_play = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[9].Couleur));
                SolidColorBrush solidColorBrushplayer_pause = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[10].Couleur));
                SolidColorBrush solidColorBrushplayer_stop = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[11].Couleur));
                SolidColorBrush solidColorBrushplayer_zoom = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[12].Couleur));

                // Form numbers index Icones one-based as well: number 2 takes Icones[1] for its
                // picture and colour, and btnFormulaire_Click opens the second form name.
                if(numeroFormulaire == null)
                {
                    btnFormulaire.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ImageSource imageformulaire = (ImageSource)(new ImageSourceConverter()).
                        ConvertFromString(config.Configuration.Icones[numeroFormulaire.Value-1].Chemin);
                    ImageBrush imagebrushformulaire = new ImageBrush(imageformulaire);
                    SolidColorBrush solidColorBrushformulaire = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.Configuration.Icones[numeroFormulaire.Value - 1].Couleur));

                    if (solidColorBrushformulaire.Color == Colors.Transparent)
                    {
                        btnFormulaireImage.Source = imageformulaire;
                    }
                    else
                    {
                        btnFormulaire.Background = solidColorBrushformulaire;
                        btnFormulaire.OpacityMask = imagebrushformulaire;
                    }
                }

                // Trimming makes a path of only spaces count as absent, which removes the button
                // entirely.
                if(cheminFichierAudio.Trim().Length == 0)
                {
                    btnAudio.Visibility = Visibility.Collapsed;
                }
                else if (solidColorBrushaudio.Color == Colors.Transparent)
                {
                    btnAudioImage.Source = imageaudio;
                }
                else
                {
                    btnAudio.Background = solidColorBrushaudio;
                    btnAudio.OpacityMask = imagebrushaudio;
                }

                if (cheminFichierVideo.Trim().Length == 0)
                {
                    btnVideo.Visibility = Visibility.Collapsed;
                }
                else if (solidColorBrushvideo.Color == Colors.Transparent)
                {
                    btnVideoImage.Source = imagevideo;
                }
                else
                {
                    btnVideo.Background = solidColorBrushvideo;
                    btnVideo.OpacityMask = imagebrushvideo;
                }

                // Zoom and the four player buttons always receive their icons, even when hidden by
                // the configuration or when the item has no media.
                if (solidColorBrushzoom.Color == Colors.Transparent)
                {
                    btnZoomImage.Source = imagezoom;
                }
                else
                {
                    btnZoom.Background = solidColorBrushzoom;
                    btnZoom.OpacityMask = imagebrushzoom;
                }

                if (solidColorBrushplayer_play.Color == Colors.Transparent)
                {
                    BtnPlayImage.Source = imageplayer_play;
                }
                else
                {
                    BtnPlay.Background = solidColorBrushplayer_play;
                    BtnPlay.OpacityMask = imagebrushplayer_play;
                }

                if (solidColorBrushplayer_pause.Color == Colors.Transparent)
                {
                    BtnPauseImage.Source = imageplayer_pause;
                }
                else
                {
                    BtnPause.Background = solidColorBrushplayer_pause;
                    BtnPause.OpacityMask = imagebrushplayer_pause;
                }

                if (solidColorBrushplayer_stop.Color == Colors.Transparent)
                {
                    BtnStopImage.Source = imageplayer_stop;
                }
                else
                {
                    BtnStop.Background = solidColorBrushplayer_stop;
                    BtnStop.OpacityMask = imagebrushplayer_stop;
                }

                if (solidColorBrushplayer_zoom.Color == Colors.Transparent)
                {
                    BtnFullImage.Source = imageplayer_zoom;
                }
                else
                {
                    BtnFull.Background = solidColorBrushplayer_zoom;
                    BtnFull.OpacityMask = imagebrushplayer_zoom;
                }

                // Appliquer les couleurs aux blocs
                bordure.BorderThickness = new Thickness(config.Configuration.Element.cadre_largeur);
                bordure.BorderBrush = new SolidColorBrush(cadre_couleur);
                fenetre.Background = new SolidColorBrush(cadre_fond);
                fenetre.BorderThickness = (cadre_fond == Colors.Transparent) ? new Thickness(0) : new Thickness(0, 0, 2, 2);
                // Both title blocks are styled the same; which one shows is decided further down.
                txtTitre1.Foreground = new SolidColorBrush(titre_couleur);
                txtTitre1.FontSize = config.Configuration.Element.titre_taille;
                txtTitre1.FontFamily = new FontFamily(config.Configuration.Element.titre_fonte);
                txtTitre1.FontWeight = FontWeights.Bold;
                txtTitre2.Foreground = new SolidColorBrush(titre_couleur);
                txtTitre2.FontSize = config.Configuration.Element.titre_taille;
                txtTitre2.FontFamily = new FontFamily(config.Configuration.Element.titre_fonte);
                txtTitre2.FontWeight = FontWeights.Bold;
                txtDescription.Foreground = new SolidColorBrush(description_couleur);
                txtDescription.Background = Brushes.Transparent;
                fondstart.Color = description_fond1;
                fondstop.Color = description_fond2;
                txtDescription.FontSize = config.Configuration.Element.description_taille;
                txtDescription.FontFamily = new FontFamily(config.Configuration.Element.description_fonte);

                // The window may grow up to the virtual screen, the area covering all monitors.
                this.MaxHeight = SystemParameters.VirtualScreenHeight;
                this.MaxWidth = SystemParameters.VirtualScreenWidth;

                // Side-by-side applies only when TexteCoteACote is on and the image is portrait
                // (Height > Width); the same test sets the orientation further down. Width budget
                // example: virtual width 1920 and frame width 4 give 1920 - 4 - 46 = 1870. The
                // image may take 1870 / 3 * 2 ≈ 1246.7, and the description 1870 / 3 ≈ 623.3 minus
                // twice largeur_bordure minus 20, so 599.3 with a border of 2.
                if (config.Configuration.TexteCoteACote && Picto.Image.Height > Picto.Image.Width)  // Côte à côte (seulement les images en hauteur)
                {
                    imgElement.MaxWidth = (SystemParameters.VirtualScreenWidth - config.Configuration.Element.cadre_largeur - 46) / 3 * 2;
                    lblDescription.MaxWidth = (SystemParameters.VirtualScreenWidth - config.Configuration.Element.cadre_largeur - 46) / 3 - (config.Configuration.Element.largeur_bordure * 2) - 20;
                    // In this layout image_largeur caps the image height, and the description may
                    // be at most 90% of it.
                    imgElement.MaxHeight = config.Configuration.Element.image_largeur;
                    lblDescription.MaxHeight = imgElement.MaxHeight * 0.9;

                    btnFermer.HorizontalAlignment = HorizontalAlignment.Left;
                    btnFermer.Margin = new Thickness(-9, -9, 0, 0);
                }
                else
                {
                    // The stacked layout splits the virtual screen height the same way, two thirds
                    // for the image and one third for the description, after subtracting the
                    // title's ActualHeight, the frame width and 46. Widths come from image_largeur
                    // and description_largeur.
                    imgElement.MaxHeight = (SystemParameters.VirtualScreenHeight - txtTitre2.ActualHeight - config.Configuration.Element.cadre_largeur - 46) / 3 * 2;
                    lblDescription.MaxHeight = (SystemParameters.VirtualScreenHeight - txtTitre2.ActualHeight - config.Configuration.Element.cadre_largeur - 46) / 3 - (config.Configuration.Element.largeur_bordure * 2) - 20;
                    imgElement.MaxWidth = config.Configuration.Element.image_largeur;
                    lblDescription.MaxWidth = config.Configuration.Element.description_largeur;
                }


                lblDescription.BorderThickness = new Thickness(config.Configuration.Element.largeur_bordure);
                lblDescription.BorderBrush = new SolidColorBrush(couleur_bordure);
                mediaPlayerBoutons.Background = new SolidColorBrush(lecteur_couleur);
                LabelTime.Foreground = new SolidColorBrush(lecteur_temps_couleur);


                // The ImageApresTitre block below runs in every case and sets both title
                // visibilities again, so it decides what actually shows even when Nom is empty.
                if (Picto.Nom.Length > 0)
                {
                    txtTitre1.Text = Picto.Nom;
                    txtTitre2.Text = Picto.Nom;
                }
                else
                {
                    txtTitre1.Visibility = Visibility.Collapsed;
                    txtTitre2.Visibility = Visibility.Hidden;
                }

                // True shows txtTitre1 and keeps txtTitre2's space hidden; false shows only
                // txtTitre2. The side-by-side case below overrides this again in favour of
                // txtTitre2.
                if (config.Configuration.ImageApresTitre)
                {
                    txtTitre1.Visibility = Visibility.Visible;
                    txtTitre2.Visibility = Visibility.Hidden;
                }
                else
                {
                    txtTitre1.Visibility = Visibility.Collapsed;
                    txtTitre2.Visibility = Visibility.Visible;
                }

                // An empty description removes the whole bordered description block, not only its
                // text.
                if (Picto.Description.Length > 0)
                {
                    txtDescription.Text = Picto.Description;
                }
                else
                {
                    lblDescription.Visibility = Visibility.Collapsed;
                }

                // Horizontal stacking places the image and the text next to each other, with only
                // txtTitre2 as title.
                if (config.Configuration.TexteCoteACote && Picto.Image.Height > Picto.Image.Width)  // Côte à côte (seulement les images en hauteur)
                {
                    spOrientation.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    txtTitre1.Visibility = Visibility.Collapsed;
                    txtTitre2.Visibility = Visibility.Visible;
                }

                // Each shadow setting is a one-based number: it picks both the resource named
                // "dropShadow" + n and the settings in Ombres[n - 1], and 0 or less means no
                // shadow. For example, 2 uses dropShadow2 and Ombres[1].
                int ombre;
                // Appliquer les ombres sur les images
                ombre = config.Configuration.Element.image_ombre;
                if (ombre > 0)
                {
                    // Clone gives the image its own effect instance, which is then changed without
                    // altering the resource.
                    DropShadowEffect de = (this.Resources["dropShadow" + ombre.ToString()] as DropShadowEffect).Clone();
                    de.ShadowDepth = config.Configuration.Ombres[ombre - 1].Distance;
                    de.Color = (Color)ColorConverter.ConvertFromString(config.Configuration.Ombres[ombre - 1].Couleur);
                    // The angle is mirrored as 180 minus the configured value, for example 45
                    // becomes 135, except under an Arabic UI where it is used as given. The title,
                    // description, border and frame shadows below always mirror.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    {
                        de.Direction = config.Configuration.Ombres[ombre - 1].Direction;
                    }
                    else
                    {
                        de.Direction = 180 - config.Configuration.Ombres[ombre - 1].Direction;
                    }
                    de.BlurRadius = config.Configuration.Ombres[ombre - 1].Flou;
                    de.Opacity = config.Configuration.Ombres[ombre - 1].Opacite;

                    imgElement.Effect = de;
                }
                // Appliquer les ombres sur les titres
                ombre = config.Configuration.Element.titre_ombre;
                if (ombre > 0)
                {
                    // One effect serves both title blocks; without a title shadow the titles get
                    // the configured background colour instead.
                    DropShadowEffect de = this.Resources["dropShadow" + ombre.ToString()] as DropShadowEffect;
                    de.ShadowDepth = config.Configuration.Ombres[ombre - 1].Distance;
                    de.Color = (Color)ColorConverter.ConvertFromString(config.Configuration.Ombres[ombre - 1].Couleur);
                    de.Direction = 180 - config.Configuration.Ombres[ombre - 1].Direction;
                    de.BlurRadius = config.Configuration.Ombres[ombre - 1].Flou;
                    de.Opacity = config.Configuration.Ombres[ombre - 1].Opacite;
                    txtTitre1.Effect = de;
                    txtTitre2.Effect = de;
                }
                else
                {
                    txtTitre1.Background = new SolidColorBrush(titre_fond);
                    txtTitre2.Background = new SolidColorBrush(titre_fond);
                }
                // Appliquer les ombres sur les descriptions
                ombre = config.Configuration.Element.description_ombre;
                if (ombre > 0)
                {
                    DropShadowEffect de = this.Resources["dropShadow" + ombre.ToString()] as DropShadowEffect;
                    de.ShadowDepth = config.Configuration.Ombres[ombre - 1].Distance;
                    de.Color = (Color)ColorConverter.ConvertFromString(config.Configuration.Ombres[ombre - 1].Couleur);
                    de.Direction = 180 - config.Configuration.Ombres[ombre - 1].Direction;
                    de.BlurRadius = config.Configuration.Ombres[ombre - 1].Flou;
                    de.Opacity = config.Configuration.Ombres[ombre - 1].Opacite;

                    txtDescription.Effect = de;
                }
                // Appliquer les ombres sur les bordures
                ombre = config.Configuration.Element.ombre_bordure;
                // ombre_bordure shadows the bordered description container, lblDescription, while
                // description_ombre above shadows only its text.
                if (ombre > 0)
                {
                    DropShadowEffect de = this.Resources["dropShadow" + ombre.ToString()] as DropShadowEffect;
                    de.ShadowDepth = config.Configuration.Ombres[ombre - 1].Distance;
                    de.Color = (Color)ColorConverter.ConvertFromString(config.Configuration.Ombres[ombre - 1].Couleur);
                    de.Direction = 180 - config.Configuration.Ombres[ombre - 1].Direction;
                    de.BlurRadius = config.Configuration.Ombres[ombre - 1].Flou;
                    de.Opacity = config.Configuration.Ombres[ombre - 1].Opacite;

                    lblDescription.Effect = de;
                }
                // Appliquer les ombres sur le fond
                ombre = config.Configuration.Element.cadre_ombre;
                if (ombre > 0)
                {
                    DropShadowEffect de = this.Resources["dropShadow" + ombre.ToString()] as DropShadowEffect;
                    de.ShadowDepth = config.Configuration.Ombres[ombre - 1].Distance;
                    de.Color = (Color)ColorConverter.ConvertFromString(config.Configuration.Ombres[ombre - 1].Couleur);
                    de.Direction = 180 - config.Configuration.Ombres[ombre - 1].Direction;
                    de.BlurRadius = config.Configuration.Ombres[ombre - 1].Flou;
                    de.Opacity = config.Configuration.Ombres[ombre - 1].Opacite;

                    fenetre.Effect = de;
                }

                // Both storyboards must exist in the window resources, or the next lines throw
                // into message 01.
                _showWin = this.Resources["showWin"] as Storyboard;
                _hideWin = this.Resources["hideWin"] as Storyboard;

                // Subscribed once here and removed in Window_Closing.
                _hideWin.Completed += new EventHandler(HideWin_Close);
                this.BeginStoryboard(_showWin);

                // Configured but left stopped; the player show methods start it.
                _timerAudioVideo.Tick += new EventHandler(timerAudioVideo_Tick);
                _timerAudioVideo.Interval = TimeSpan.FromMilliseconds(100);
                _timerAudioVideo.Stop();

                // Afficher opens a player for the item's media and Jouer also presses Play; other
                // values open nothing here. Video wins when both paths are set. Raising Click runs
                // the same toggle logic as a user click. Because progression and the player
                // buttons start Collapsed, btnVideo_Click opens the video player and
                // btnAudio_Click opens the audio player.
                switch (config.Configuration.Lecteur)
                {
                case Lecteur.Afficher:
                    if (cheminFichierVideo != string.Empty)
                    {
                        btnVideo.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }
                    else if (cheminFichierAudio != string.Empty)
                    {
                        btnAudio.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }
                    break;
                case Lecteur.Jouer:
                    if (cheminFichierVideo != string.Empty)
                    {
                        btnVideo.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }
                    else if (cheminFichierAudio != string.Empty)
                    {
                        btnAudio.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }

                    // Under Jouer the show methods also raise Play themselves, so this press comes
                    // after theirs.
                    if (cheminFichierVideo != string.Empty || cheminFichierAudio != string.Empty)
                    {
                        BtnPlay.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }
                    break;
                }

            }
            catch (Exception ex)
            {
                // Errors are only shown; the window keeps whatever setup ran before the failure.
                MessageBox.Show(ex.Message, "frmElement : 01", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        ~frmElement()
        {

        }

        /// <summary>
        /// Marks user activity and clears presentation_en_cours, then only starts the hide
        /// animation; the window closes when it completes.
        /// </summary>
        private void BtnFermer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;
                Application.Current.Properties["presentation_en_cours"] = false;

                this.BeginStoryboard(_hideWin);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 02", MessageBoxButton.OK, MessageBoxImage.Stop);
            }

        }

        /// <summary>
        /// Completed handler of the hide storyboard; Close here raises Window_Closing.
        /// </summary>
        private void HideWin_Close(object sender, EventArgs e)
        {

            this.Close();

        }

        /// <summary>
        /// Keeps the top edge on screen, then captures the mouse for this window and its children.
        /// Clicks and moves outside the window then still reach these handlers while capture lasts,
        /// which the outside-click test relies on.
        /// </summary>
        private void ElementWindow_Activated(object sender, EventArgs e)
        {
            try
            {
                if (this.Top < 0)
                {
                    this.Top = 0;
                }


                System.Windows.Input.Mouse.Capture(this, System.Windows.Input.CaptureMode.SubTree);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 03", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Any click marks activity and clears presentation_en_cours. With click-to-close on, any
        /// click starts the hide animation. Otherwise an outside click nudges the window 5 units
        /// right and down and puts it back after a 150 ms pause of the UI thread.
        /// </summary>
        private void ElementWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;
                Application.Current.Properties["presentation_en_cours"] = false;

                if (config.Configuration.FermerApercuParClique)
                {
                    this.BeginStoryboard(_hideWin);
                }
                else
                {
                    // Uses the position from the last MouseMove, not this event's; for example x =
                    // -12 or y = Height + 3 counts as outside.
                    if (_posX < 0 || _posX > this.Width || _posY < 0 || _posY > this.Height)
                    {
                        // Cliquer en dehors de la fenêtre
                        double posY = this.Top;
                        double posX = this.Left;

                        this.Top = posY + 5;
                        this.Left = posX + 5;

                        System.Threading.Thread.Sleep(150);

                        this.Top = posY;
                        this.Left = posX;
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 04", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Runs on every move, refreshing both the activity time and the pointer position used by
        /// the outside-click test.
        /// </summary>
        private void ElementWindow_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;

                Point positionSouris = e.GetPosition(this);
                _posX = positionSouris.X;
                _posY = positionSouris.Y;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 05", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Runs after the window's content is rendered: restart check, media loading, then the
        /// slideshow timer.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                // This is checked every time an element window renders. After the midnight that
                // follows the start day it launches a new copy of the executable and ends this
                // process with code 0.
                if(DateTime.Now > MainWindow.date_demarrage.AddDays(1) && config.Configuration.RedemarrerMinuit)
                {
                    System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    Environment.Exit(0);
                }

                // Slideshow display time is 3 s, or 9 s when the item has audio or video. As in
                // the constructor, video wins when both paths are set.
                int tempsAttente = 3000;
                // The show methods are called directly, not through the toggling button handlers.
                // A player the constructor already opened is therefore loaded again rather than
                // closed, and under Jouer Play is raised again.
                if (config.Configuration.Lecteur == Lecteur.Jouer || config.Configuration.Lecteur == Lecteur.Afficher)
                {
                    if (cheminFichierVideo != string.Empty)
                    {
                        showVideoPlayer();

                        tempsAttente = 9000;
                    }
                    else if (cheminFichierAudio != string.Empty)
                    {
                        showAudioPlayer();

                        tempsAttente = 9000;
                    }
                }

                // presentation_en_cours is read only here and must already hold a Boolean in the
                // application properties, or the cast throws into message 06.
                if ((Boolean)App.Current.Properties["presentation_en_cours"])
                {
                    // One-shot: timer_Tick stops it after the first hide, so an item with video
                    // stays 9000 ms before hiding.
                    _timer = new DispatcherTimer();
                    _timer.Interval = TimeSpan.FromMilliseconds(tempsAttente);
                    _timer.Tick += new EventHandler(timer_Tick);
                    _timer.Start();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 06", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Hides through the storyboard and stops the timer so it fires only once.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.BeginStoryboard(_hideWin);
            _timer.Stop();
        }

        /// <summary>
        /// Releases the media element, stops and unhooks both timers and the storyboard handler,
        /// and closes an open zoom window, whatever started the close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                mediaPlayer.Source = null;
                mediaPlayer.Close();
                _timerAudioVideo.Stop();
                _timerAudioVideo.Tick -= new EventHandler(timerAudioVideo_Tick);

                if (_timer != null)
                {
                    _timer.Tick -= new EventHandler(timer_Tick);
                    _timer.Stop();
                }
                _hideWin.Completed -= new EventHandler(HideWin_Close);

                if (this.frmZoom != null)
                {
                    this.frmZoom.Close();
                    this.frmZoom = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 07", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Form number n opens tbFormulaire[n - 1]: 1 gives "Reservation" and 4 gives "Achat". The
        /// button is collapsed when the number is null, and a number above 4 throws into message
        /// 08.
        /// </summary>
        private void btnFormulaire_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;

                string[] tbFormulaire = new string[] { "Reservation", "Contact", "Sondage", "Achat" };
                // 0 = Réservation
                // 1 = Contact
                // 2 = Sondage
                // 3 = Achat

                this.frmFormulaire = new frmFormulaire(tbFormulaire[(int)numeroFormulaire-1]);
                this.frmFormulaire.Owner = this;
                // ShowDialog blocks this handler until the form window closes; the reference is
                // then dropped.
                this.frmFormulaire.ShowDialog();

                if (this.frmFormulaire != null)
                {
                    this.frmFormulaire.Close();
                    this.frmFormulaire = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 08", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void BtnZoom_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;

                // Modal like the form; if this window closes while the zoom window is still open,
                // Window_Closing closes it as well.
                this.frmZoom = new frmZoom(_picto);
                this.frmZoom.Owner = this;
                this.frmZoom.ShowDialog();

                if (this.frmZoom != null)
                {
                    this.frmZoom.Close();
                    this.frmZoom = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 09", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Once the media length is known, shows position and length as minutes:seconds, for
        /// example "01:05 / 03:20". The mm\:ss format shows only the minutes component, so 1 h 05
        /// min 10 s displays as 05:10. The slider moves to the position in milliseconds, the same
        /// unit as its Maximum. While playing, the level bar gets a random value from 0 to 99.
        /// </summary>
        private void timerAudioVideo_Tick(object sender, EventArgs e)
        {
            try
            {
                if (mediaPlayer.Source != null)
                {
                    if (mediaPlayer.NaturalDuration.HasTimeSpan)
                    {
                        LabelTime.Content = String.Format("{0} / {1}", mediaPlayer.Position.ToString(@"mm\:ss"), mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                        timelineSlider.Value = mediaPlayer.Position.TotalMilliseconds;
                        if (_lectureEnCours)
                        {
                            progressAudioBarre.Value = _randomAudio.Next(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,"frmElement : 10", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Sets the slider range to the media length in milliseconds, matching the values the tick
        /// handler writes and the drag end reads.
        /// </summary>
        private void mediaPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                timelineSlider.Maximum = mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 11", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Detaches itself and releases the media when the element leaves the tree.
        /// </summary>
        private void mediaPlayer_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                mediaPlayer.Unloaded -= new RoutedEventHandler(mediaPlayer_Unloaded);
                mediaPlayer.Source = null;
                mediaPlayer.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 12", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Rewinds to zero, plays muted for about 30 ms while blocking the UI thread, then stops
        /// and unmutes. Clearing _lectureEnCours freezes the level bar, which is also hidden.
        /// </summary>
        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mediaPlayer.Position = new TimeSpan(0, 0, 0, 0, 0);
                mediaPlayer.IsMuted = true;
                mediaPlayer.Play();
                System.Threading.Thread.Sleep(30);
                mediaPlayer.Stop();
                mediaPlayer.IsMuted = false;

                _lectureEnCours = false;

                progressAudioBarre.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 13", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Pause keeps the position; only the level bar is hidden.
        /// </summary>
        private void BtnPause_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mediaPlayer.Pause();

                _lectureEnCours = false;

                progressAudioBarre.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 14", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Play always makes the media element visible. A Collapsed progression means the audio
        /// player is open, so the level bar is shown; otherwise video mode is recorded in
        /// _videoEnCours.
        /// </summary>
        private void BtnPlay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mediaPlayer.Play();
                mediaPlayer.Visibility = Visibility.Visible;

                if (progression.Visibility == Visibility.Collapsed)
                {
                    progressAudioBarre.Visibility = Visibility.Visible;
                }
                else
                {
                    _videoEnCours = true;
                }

                _lectureEnCours = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 15", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Opens a modal, borderless, maximised window with a white background at alpha 120 of 255.
        /// Its content is a rectangle painted with a VisualBrush of mediaPlayer, so it shows the
        /// element's live picture scaled uniformly while the element itself stays in this window.
        /// Any mouse press closes it.
        /// </summary>
        private void BtnFull_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
               System.Windows.Window fenetrePleinEcran = new System.Windows.Window();
               fenetrePleinEcran.Owner = this;

               fenetrePleinEcran.WindowStyle = WindowStyle.None;
               fenetrePleinEcran.WindowState = WindowState.Maximized;

               fenetrePleinEcran.AllowsTransparency = true;
               fenetrePleinEcran.Background = new SolidColorBrush(Color.FromArgb(120, 255, 255, 255));
               fenetrePleinEcran.ShowInTaskbar = false;
               fenetrePleinEcran.Topmost = false;

               fenetrePleinEcran.MouseDown += (ss, ee) =>
               {
                 fenetrePleinEcran.Close();
               };

               // The playing video, mirrored full screen
               fenetrePleinEcran.Content = new System.Windows.Shapes.Rectangle() { Fill = new VisualBrush(mediaPlayer) { Stretch = Stretch.Uniform } };
               fenetrePleinEcran.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 16", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Stopping the timer during a drag keeps the tick handler from overwriting the slider
        /// value and lets ValueChanged show the preview time.
        /// </summary>
        private void timelineSlider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            try
            {
                _timerAudioVideo.Stop();
                mediaPlayer.Pause();
                _lectureEnCours = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 17", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Seeks to the dropped slider value read as milliseconds, for example 83500 becomes
        /// 00:01:23.5. Play is called before the position is set. When _videoEnCours is false, the
        /// UI thread then waits 300 ms before the timer restarts. Both flags end up true.
        /// </summary>
        private void timelineSlider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            try
            {
                int NewPosition = (int)timelineSlider.Value;
                TimeSpan DataNewPosition = new TimeSpan(0, 0, 0, 0, NewPosition);

                mediaPlayer.Play();
                mediaPlayer.Position = DataNewPosition;
                if (!_videoEnCours)
                {
                    System.Threading.Thread.Sleep(300);
                }

                _timerAudioVideo.Start();
                mediaPlayer.Visibility = Visibility.Visible;

                _lectureEnCours = true;
                _videoEnCours = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 18", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// While the timer is stopped, as during a drag, the label previews the slider's time
        /// against the full length; while it runs, the tick handler writes the label instead.
        /// </summary>
        private void timelineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (!(_timerAudioVideo.IsEnabled))
                {
                    if (mediaPlayer.NaturalDuration.HasTimeSpan)
                    {
                        TimeSpan DataNewPosition = new TimeSpan(0, 0, 0, 0, (int)e.NewValue);

                        LabelTime.Content = String.Format("{0} / {1}", DataNewPosition.ToString(@"mm\:ss"), mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 19", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Loads the audio file from _DalleLin and keeps the media element hidden and stopped. It
        /// shows the player buttons but not the level bar or the full-screen button, and starts the
        /// timer. progression is left as it is, so callers close the video player first for the
        /// mode test to hold; under Jouer it presses Play itself.
        /// </summary>
        private void showAudioPlayer()
        {
            _videoEnCours = false;

            _timerAudioVideo.Start();
            // Path.Combine returns the second part unchanged when it is rooted, so an absolute
            // media path ignores _DalleLin.
            mediaPlayer.Source = new Uri(Path.Combine(_DalleLin, cheminFichierAudio));
            mediaPlayer.Visibility = Visibility.Hidden;
            mediaPlayer.Stop();

            mediaPlayerBoutons.Visibility = Visibility.Visible;
            progressAudioBarre.Visibility = Visibility.Hidden;
            BtnFull.Visibility = Visibility.Hidden;

            if (config.Configuration.Lecteur == Lecteur.Jouer && cheminFichierAudio != string.Empty)
            {
                BtnPlay.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
            }
        }

        /// <summary>
        /// Collapsing the buttons and progression here means no player counts as open afterwards,
        /// so the next audio click opens it again.
        /// </summary>
        private void hideAudioPlayer()
        {
            _videoEnCours = false;
            mediaPlayer.Visibility = Visibility.Hidden;
            mediaPlayer.Stop();

            mediaPlayerBoutons.Visibility = Visibility.Collapsed;
            progression.Visibility = Visibility.Collapsed;
            progressAudioBarre.Visibility = Visibility.Hidden;
            BtnFull.Visibility = Visibility.Hidden;
            _timerAudioVideo.Stop();
        }

        /// <summary>
        /// Loads the video file, rewinds and plays it muted for about 30 ms before stopping. It
        /// then shows the buttons, the full-screen button and progression, whose visibility marks
        /// video mode. The media element becomes visible here only if a video was played before
        /// (_videoEnCours); otherwise Play shows it.
        /// </summary>
        private void showVideoPlayer()
        {
            _timerAudioVideo.Start();
            mediaPlayer.Source = new Uri(Path.Combine(_DalleLin, cheminFichierVideo));

            mediaPlayer.Position = new TimeSpan(0, 0, 0, 0, 0);
            mediaPlayer.IsMuted = true;
            mediaPlayer.Play();
            System.Threading.Thread.Sleep(30);
            mediaPlayer.Stop();
            mediaPlayer.IsMuted = false;

            if (_videoEnCours)
            {
                mediaPlayer.Visibility = Visibility.Visible;
            }

            mediaPlayerBoutons.Visibility = Visibility.Visible;
            progression.Visibility = Visibility.Visible;
            progressAudioBarre.Visibility = Visibility.Hidden;
            BtnFull.Visibility = Visibility.Visible;

            if (config.Configuration.Lecteur == Lecteur.Jouer && cheminFichierVideo != string.Empty)
            {
                BtnPlay.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
            }
        }

        /// <summary>
        /// Collapsing progression makes the next btnVideo_Click open the video player again.
        /// </summary>
        private void hideVideoPlayer()
        {
            mediaPlayer.Visibility = Visibility.Hidden;
            mediaPlayer.Stop();

            mediaPlayerBoutons.Visibility = Visibility.Collapsed;
            progression.Visibility = Visibility.Collapsed;
            progressAudioBarre.Visibility = Visibility.Hidden;
            BtnFull.Visibility = Visibility.Visible;
            _timerAudioVideo.Stop();
        }

        /// <summary>
        /// Also reached from the constructor through a raised Click event.
        /// </summary>
        private void btnAudio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The audio player is open while the player buttons show without the video's
                // progression: a click then closes it. Any other state opens it, closing the video
                // player first.
                if (mediaPlayerBoutons.Visibility != Visibility.Visible || progression.Visibility == Visibility.Visible)
                {
                    hideVideoPlayer();
                    showAudioPlayer();
                }
                else
                {
                    hideAudioPlayer();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 20", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Toggles on progression alone: Collapsed, meaning no player or the audio player, closes
        /// audio and opens video; Visible closes the video player.
        /// </summary>
        private void btnVideo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (progression.Visibility == Visibility.Collapsed)
                {
                    hideAudioPlayer();
                    showVideoPlayer();
                }
                else
                {
                    hideVideoPlayer();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmElement : 21", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
    }
}
