// Replacement for Spire.PDF's form fields, actions and rubber-stamp annotation (not served): the
// members SpirePdf.cs calls. PDFsharp 6.2.4 makes no form fields, so each field is written as a
// raw field/widget dictionary (/FT /Tx, /Btn, /Ch, /Sig) listed in the catalog's /AcroForm.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using Spire.Pdf.Actions;
using Spire.Pdf.Annotations.Appearance;
using Spire.Pdf.Graphics;
using Spire.Pdf.Widget;
using Sharp = PdfSharp.Pdf;

namespace Spire.Pdf.Fields
{
    public class PdfForm
    {
        internal readonly Spire.Pdf.PdfDocument Owner;

        internal PdfForm(Spire.Pdf.PdfDocument owner)
        {
            Owner = owner;
            Fields = new PdfFormFieldCollection(this);
        }

        public PdfFormFieldCollection Fields { get; }

        /// <summary>The catalog's /AcroForm /Fields array, made when create is set.</summary>
        internal PdfArray FieldArray(bool create)
        {
            PdfDictionary acroForm = Owner.Doc.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            if (acroForm == null)
            {
                if (!create)
                    return null;
                acroForm = new PdfDictionary(Owner.Doc);
                acroForm.Elements["/Fields"] = new PdfArray(Owner.Doc);
                acroForm.Elements["/NeedAppearances"] = new PdfBoolean(true);
                acroForm.Elements["/DA"] = new PdfString("/Helv 0 Tf 0 g");
                Owner.Doc.Internals.AddObject(acroForm);
                Owner.Doc.Internals.Catalog.Elements["/AcroForm"] = acroForm.Reference;
            }
            return acroForm.Elements.GetArray("/Fields");
        }
    }

    public class PdfFormFieldCollection
    {
        private readonly PdfForm form;

        internal PdfFormFieldCollection(PdfForm form)
        {
            this.form = form;
        }

        public void Add(PdfField field)
        {
            Sharp.PdfDocument doc = form.Owner.Doc;
            PdfDictionary dict = field.Build(doc);
            doc.Internals.AddObject(dict);
            foreach (PdfDictionary widget in field.Widgets(dict))
            {
                if (widget.Reference == null)
                    doc.Internals.AddObject(widget);
                PdfArray annots = field.Page.Page.Elements.GetArray("/Annots");
                if (annots == null)
                {
                    annots = new PdfArray(doc);
                    field.Page.Page.Elements["/Annots"] = annots;
                }
                annots.Elements.Add(widget.Reference);
            }
            form.FieldArray(true).Elements.Add(dict.Reference);
        }
    }

    public class PdfField
    {
        internal readonly PdfPageBase Page;
        internal readonly string Name;
        internal PdfDictionary Dictionary;

        internal PdfField(PdfPageBase page, string name)
        {
            Page = page;
            Name = name;
        }

        public RectangleF Bounds { get; set; }

        public PdfTrueTypeFont Font { get; set; }

        internal virtual string Type => "/Tx";

        internal virtual int Flags => 0;

        internal virtual void Fill(PdfDictionary dict) { }

        internal PdfDictionary Build(Sharp.PdfDocument doc)
        {
            PdfDictionary dict = Widget(doc, Bounds);
            dict.Elements["/FT"] = new PdfName(Type);
            dict.Elements["/T"] = new PdfString(Name, PdfStringEncoding.Unicode);
            if (Flags != 0)
                dict.Elements["/Ff"] = new PdfInteger(Flags);
            // Only the font's size is used here: the field's text is set in Helvetica, and the
            // TrueType font is not embedded for the field. Spire.PDF draws the field in the font
            // it is given.
            dict.Elements["/DA"] = new PdfString("/Helv " + (Font == null ? 0 : Font.Font.Size) + " Tf 0 g");
            Fill(dict);
            return Dictionary = dict;
        }

        /// <summary>A widget annotation on this field's page, its rectangle in PDF user space.</summary>
        internal PdfDictionary Widget(Sharp.PdfDocument doc, RectangleF r)
        {
            PdfDictionary widget = new PdfDictionary(doc);
            double h = Page.Height;
            widget.Elements["/Type"] = new PdfName("/Annot");
            widget.Elements["/Subtype"] = new PdfName("/Widget");
            widget.Elements["/Rect"] = new PdfRectangle(new XRect(r.X, h - r.Bottom, r.Width, r.Height));
            widget.Elements["/F"] = new PdfInteger(4);
            widget.Elements["/P"] = Page.Page.Reference;
            return widget;
        }

        internal virtual IEnumerable<PdfDictionary> Widgets(PdfDictionary dict)
        {
            yield return dict;
        }
    }

    public class PdfTextBoxField : PdfField
    {
        public PdfTextBoxField(PdfPageBase page, string name) : base(page, name) { }
    }

    public class PdfCheckBoxField : PdfField
    {
        public PdfCheckBoxField(PdfPageBase page, string name) : base(page, name) { }

        public bool Checked { get; set; }

        internal override string Type => "/Btn";

        internal override void Fill(PdfDictionary dict)
        {
            dict.Elements["/V"] = new PdfName(Checked ? "/Yes" : "/Off");
            dict.Elements["/AS"] = new PdfName(Checked ? "/Yes" : "/Off");
        }
    }

    public class PdfListFieldItem
    {
        internal readonly string Text, Value;

        public PdfListFieldItem(string text, string value)
        {
            Text = text;
            Value = value;
        }
    }

    public class PdfListBoxField : PdfField
    {
        public PdfListBoxField(PdfPageBase page, string name) : base(page, name) { }

        public List<PdfListFieldItem> Items { get; } = new List<PdfListFieldItem>();

        internal override string Type => "/Ch";

        internal override void Fill(PdfDictionary dict)
        {
            PdfArray options = new PdfArray(dict.Owner);
            foreach (PdfListFieldItem item in Items)
                options.Elements.Add(new PdfArray(dict.Owner, new PdfString(item.Value, PdfStringEncoding.Unicode), new PdfString(item.Text, PdfStringEncoding.Unicode)));
            dict.Elements["/Opt"] = options;
        }
    }

    public class PdfComboBoxField : PdfListBoxField
    {
        public PdfComboBoxField(PdfPageBase page, string name) : base(page, name) { }

        internal override int Flags => 1 << 17;
    }

    public class PdfRadioButtonListItem
    {
        internal readonly string Value;

        public PdfRadioButtonListItem(string value)
        {
            Value = value;
        }

        public RectangleF Bounds { get; set; }
    }

    public class PdfRadioButtonListField : PdfField
    {
        public PdfRadioButtonListField(PdfPageBase page, string name) : base(page, name) { }

        public List<PdfRadioButtonListItem> Items { get; } = new List<PdfRadioButtonListItem>();

        internal override string Type => "/Btn";

        internal override int Flags => (1 << 15) | (1 << 14);

        /// <summary>The field itself has no rectangle: each item is a kid widget.</summary>
        internal override void Fill(PdfDictionary dict)
        {
            foreach (string key in new[] { "/Type", "/Subtype", "/Rect", "/F", "/P" })
                dict.Elements.Remove(key);
            dict.Elements["/V"] = new PdfName("/Off");
        }

        internal override IEnumerable<PdfDictionary> Widgets(PdfDictionary dict)
        {
            PdfArray kids = new PdfArray(dict.Owner);
            dict.Elements["/Kids"] = kids;
            foreach (PdfRadioButtonListItem item in Items)
            {
                PdfDictionary widget = Widget(dict.Owner, item.Bounds);
                widget.Elements["/Parent"] = dict.Reference;
                widget.Elements["/AS"] = new PdfName("/Off");
                PdfDictionary states = new PdfDictionary(dict.Owner);
                states.Elements["/" + item.Value] = PdfNull.Value;
                states.Elements["/Off"] = PdfNull.Value;
                PdfDictionary appearance = new PdfDictionary(dict.Owner);
                appearance.Elements["/N"] = states;
                widget.Elements["/AP"] = appearance;
                dict.Owner.Internals.AddObject(widget);
                kids.Elements.Add(widget.Reference);
                yield return widget;
            }
        }
    }

    public class PdfSignatureField : PdfField
    {
        public PdfSignatureField(PdfPageBase page, string name) : base(page, name) { }

        internal override string Type => "/Sig";
    }

    public class PdfButtonActions
    {
        public PdfSubmitAction MouseDown { get; set; }
    }

    public class PdfButtonField : PdfField
    {
        public PdfButtonField(PdfPageBase page, string name) : base(page, name) { }

        public string Text { get; set; }

        public PdfButtonActions Actions { get; } = new PdfButtonActions();

        internal override string Type => "/Btn";

        internal override int Flags => 1 << 16;

        internal override void Fill(PdfDictionary dict)
        {
            PdfDictionary caption = new PdfDictionary(dict.Owner);
            caption.Elements["/CA"] = new PdfString(Text ?? "", PdfStringEncoding.Unicode);
            dict.Elements["/MK"] = caption;
            if (Actions.MouseDown != null)
            {
                PdfDictionary triggers = new PdfDictionary(dict.Owner);
                triggers.Elements["/D"] = Actions.MouseDown.Build(dict.Owner);
                dict.Elements["/AA"] = triggers;
            }
        }
    }
}

namespace Spire.Pdf.Widget
{
    using Spire.Pdf.Fields;

    public class PdfFormWidget : PdfForm
    {
        internal PdfFormWidget(Spire.Pdf.PdfDocument owner) : base(owner)
        {
            FieldsWidget = new PdfFormFieldWidgetCollection(this);
        }

        public PdfFormFieldWidgetCollection FieldsWidget { get; }
    }

    public class PdfFormFieldWidgetCollection
    {
        private readonly PdfFormWidget form;

        internal PdfFormFieldWidgetCollection(PdfFormWidget form)
        {
            this.form = form;
        }

        /// <summary>The fields the document holds now, read from its /AcroForm.</summary>
        public IList List
        {
            get
            {
                List<PdfField> fields = new List<PdfField>();
                PdfArray array = form.FieldArray(false);
                if (array != null)
                    foreach (PdfItem item in array.Elements)
                    {
                        PdfDictionary dict = (item as PdfReference)?.Value as PdfDictionary ?? item as PdfDictionary;
                        if (dict != null)
                            fields.Add(new PdfField(null, dict.Elements.GetString("/T")) { Dictionary = dict });
                    }
                return fields;
            }
        }

        /// <summary>
        /// Drops the field from /Fields and its widgets from the pages' /Annots; the last field
        /// removed takes /AcroForm out of the catalog.
        /// </summary>
        public void Remove(PdfField field)
        {
            Sharp.PdfDocument doc = form.Owner.Doc;
            List<PdfDictionary> widgets = new List<PdfDictionary> { field.Dictionary };
            PdfArray kids = field.Dictionary.Elements.GetArray("/Kids");
            if (kids != null)
                foreach (PdfItem kid in kids.Elements)
                    if ((kid as PdfReference)?.Value is PdfDictionary widget)
                        widgets.Add(widget);
            foreach (PdfPage page in doc.Pages)
            {
                PdfArray annots = page.Elements.GetArray("/Annots");
                if (annots == null)
                    continue;
                for (int i = annots.Elements.Count - 1; i >= 0; i--)
                {
                    PdfDictionary annot = (annots.Elements[i] as PdfReference)?.Value as PdfDictionary ?? annots.Elements[i] as PdfDictionary;
                    if (widgets.Contains(annot))
                        annots.Elements.RemoveAt(i);
                }
            }
            PdfArray fields = form.FieldArray(false);
            if (fields == null)
                return;
            for (int i = fields.Elements.Count - 1; i >= 0; i--)
                if ((fields.Elements[i] as PdfReference)?.Value == field.Dictionary || fields.Elements[i] == field.Dictionary)
                    fields.Elements.RemoveAt(i);
            if (fields.Elements.Count == 0)
                doc.Internals.Catalog.Elements.Remove("/AcroForm");
        }
    }
}

namespace Spire.Pdf.Actions
{
    public enum SubmitDataFormat { Fdf, Html, Xfdf, Pdf }

    public class PdfSubmitAction
    {
        private readonly string url;

        public PdfSubmitAction(string url)
        {
            this.url = url;
        }

        public SubmitDataFormat DataFormat { get; set; }

        /// <summary>A /SubmitForm action; the flags pick the format (4 = HTML form data).</summary>
        internal PdfDictionary Build(Sharp.PdfDocument doc)
        {
            int[] flags = { 0, 4, 32, 256 };
            PdfDictionary action = new PdfDictionary(doc);
            action.Elements["/S"] = new PdfName("/SubmitForm");
            action.Elements["/F"] = new PdfString(url);
            action.Elements["/Flags"] = new PdfInteger(flags[(int)DataFormat]);
            return action;
        }
    }
}

namespace Spire.Pdf.Annotations
{
    public class PdfAnnotationCollection
    {
        private readonly List<PdfRubberStampAnnotation> stamps;

        internal PdfAnnotationCollection(List<PdfRubberStampAnnotation> stamps)
        {
            this.stamps = stamps;
        }

        public void Add(PdfRubberStampAnnotation annotation)
        {
            stamps.Add(annotation);
        }
    }

    public class PdfRubberStampAnnotation
    {
        private readonly RectangleF bounds;

        public PdfRubberStampAnnotation(RectangleF rectangle)
        {
            bounds = rectangle;
        }

        public PdfAppearance Appearance { get; set; }

        /// <summary>Adds the stamp to the page, its normal appearance drawn from the template.</summary>
        internal void AddTo(PdfPageBase page)
        {
            Sharp.PdfDocument doc = page.Owner.Doc;
            Sharp.Annotations.PdfRubberStampAnnotation stamp = new Sharp.Annotations.PdfRubberStampAnnotation(doc);
            stamp.Rectangle = new PdfRectangle(new XRect(bounds.X, page.Height - bounds.Bottom, bounds.Width, bounds.Height));
            PdfTemplate template = Appearance?.Normal;
            if (template != null)
            {
                XForm form = new XForm(doc, template.Size);
                using (XGraphics gfx = XGraphics.FromForm(form))
                    template.Graphics.Replay(gfx);
                form.DrawingFinished();
                PdfFormXObject xobject = (PdfFormXObject)typeof(XForm)
                    .GetProperty("PdfForm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .GetValue(form);
                if (xobject.Reference == null)
                    doc.Internals.AddObject(xobject);
                PdfDictionary appearance = new PdfDictionary(doc);
                appearance.Elements["/N"] = xobject.Reference;
                stamp.Elements["/AP"] = appearance;
            }
            page.Page.Annotations.Add(stamp);
        }
    }
}

namespace Spire.Pdf.Annotations.Appearance
{
    public class PdfAppearance
    {
        public PdfAppearance(Spire.Pdf.Annotations.PdfRubberStampAnnotation annotation) { }

        public PdfTemplate Normal { get; set; }
    }
}
