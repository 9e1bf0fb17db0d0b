using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Устанавливает значения свойств документа.
/// </summary>
internal sealed class CustomPropertiesSetter
{
    /// <summary>
    /// Paragraphs are collected once when the setter is built, so later changes to the document's
    /// structure are not seen.
    /// </summary>
    private readonly ConstantList<Paragraph> _documentParagraphs;

    private CustomPropertiesSetter(ConstantList<Paragraph> documentParagraphs)
    {
        _documentParagraphs = documentParagraphs;
    }

    /// <summary>
    /// Пытается создать <see cref="CustomPropertiesSetter" /> для документа.
    /// </summary>
    /// <param name="wordProcessingDocument"> A <see cref="WordprocessingDocument"/>. </param>
    /// <param name="setter">
    /// Объект <see cref="CustomPropertiesSetter" />
    /// при возвращении метода true, иначе null.
    /// </param>
    /// <returns>
    /// Значение true, если объект создан, иначе false (в документе нет основной части).
    /// </returns>
    /// <exception cref="ArgumentNullException"> <paramref name="wordProcessingDocument" /> is null. </exception>
    public static bool TryCreateCustomPropertiesSetter(WordprocessingDocument wordProcessingDocument,
                                                       [MaybeNullWhen(false)] out CustomPropertiesSetter setter)
    {
        Guard.ThrowIf.Argument.IsNull(wordProcessingDocument);

        MainDocumentPart? mainPart = wordProcessingDocument.MainDocumentPart;

        if (mainPart == null)
        {
            setter = null;
            return false;   
        }

        // The body, headers and footers are all searched, because fields can appear in any of
        // them.
        List<OpenXmlPart> parts = new List<OpenXmlPart> { mainPart };
        parts.AddRange(mainPart.HeaderParts);
        parts.AddRange(mainPart.FooterParts);

        // Parts without a root element are skipped.
        ConstantList<Paragraph> paragraphs = parts.Select(part => part.RootElement)
                                                  .WhereNotNull()
                                                  .SelectMany(root => root.Descendants<Paragraph>())
                                                  .ToConstantList();

        setter = new CustomPropertiesSetter(paragraphs);

        return true;
    }

    /// <summary>
    /// Изменяет значение свойства документа.
    /// </summary>
    /// <param name="propertyName">Имя свойства.</param>
    /// <param name="propertyNewValue">Новое значение свойства.</param>
    /// <exception cref="ArgumentNullException">Any argument is null.</exception>
    public void SetCustomProperty(string propertyName,
                                  string propertyNewValue)
    {
        Guard.ThrowIf.Argument.IsNull(propertyNewValue);
        Guard.ThrowIf.Argument.IsNull(propertyName);

        foreach (Paragraph paragraph in _documentParagraphs)
        {
            // Simple fields are replaced first, so their text never takes part in the plain-text
            // pass below.
            ReplaceSimpleFieldsWithDocProperty(paragraph,
                                               propertyName,
                                               propertyNewValue);

            ReplaceTextAndDocProperty(paragraph,
                                      propertyName,
                                      propertyNewValue);
        }
    }

    private static void ReplaceTextAndDocProperty(Paragraph paragraph,
                                                  string propertyName,
                                                  string propertyNewValue)
    {
        // Empty names are skipped, because every paragraph would match them.
        if (string.IsNullOrEmpty(propertyName))
            return;

        string paragraphText = GetParagraphText(paragraph);

        // Matching uses the concatenated text of all runs, so a name split across several runs is
        // still found.
        if (string.IsNullOrWhiteSpace(paragraphText) ||
            !paragraphText.Contains(propertyName, StringComparison.Ordinal))
        {
            return;
        }

        // Each text stays in its run and place, so images, tabs, breaks and non-run children are
        // kept: the value goes into the text where the name starts, and the rest of a name split
        // across runs is cut from the texts after it. The search goes on after the inserted value.
        List<Text> texts = paragraph.Elements<Run>()
                                    .SelectMany(run => run.Elements<Text>())
                                    .ToList();
        int index = paragraphText.IndexOf(propertyName, StringComparison.Ordinal);

        while (index >= 0)
        {
            int textStart = 0;
            int rest = propertyName.Length;

            foreach (Text text in texts)
            {
                int length = text.Text.Length;
                int from = Math.Max(index - textStart, 0);
                textStart += length;

                if (rest == 0 || from >= length)
                    continue;

                int count = Math.Min(length - from, rest);
                string value = rest == propertyName.Length ? propertyNewValue : string.Empty;
                text.Text = text.Text.Remove(from, count).Insert(from, value);
                rest -= count;
            }

            index = GetParagraphText(paragraph).IndexOf(propertyName,
                                                        index + propertyNewValue.Length,
                                                        StringComparison.Ordinal);
        }
    }

    private static void ReplaceSimpleFieldsWithDocProperty(Paragraph paragraph,
                                                           string propertyName,
                                                           string propertyNewValue)
    {
        // Empty names are skipped, because every property field would match them.
        if (string.IsNullOrEmpty(propertyName))
            return;

        // The matching fields are collected before any is replaced, because removing a field ends
        // the sibling enumeration.
        IEnumerable<SimpleField> fields = paragraph.Elements<SimpleField>()
                                                   .Where(field => IsTargetSimpleField(field, propertyName))
                                                   .ToList();

        foreach (SimpleField field in fields)
        {
            OpenXmlElement element = field;
            Run run = CreateReplacementRun(element,
                                           propertyNewValue);

            element.InsertBeforeSelf(run);
            element.Remove();
        }
    }

    [Localizable(false)]
    private static bool IsTargetSimpleField(SimpleField field,
                                            string propertyName)
    {
        // The match requires exactly two spaces after DOCPROPERTY, and the name must be followed by
        // whitespace or the end of the instruction, so "X" does not match "X2".
        string? instruction = field.Instruction?.Value;

        if (instruction == null)
            return false;

        string target = "DOCPROPERTY  " + propertyName;
        int index = instruction.IndexOf(target, StringComparison.Ordinal);

        while (index >= 0)
        {
            int end = index + target.Length;

            if (end == instruction.Length || char.IsWhiteSpace(instruction[end]))
                return true;

            index = instruction.IndexOf(target, index + 1, StringComparison.Ordinal);
        }

        return false;
    }

    private static Run CreateReplacementRun(OpenXmlElement element,
                                            string text)
    {
        // The properties are cloned so that the new run does not share a node with the element
        // that is removed.
        RunProperties? runProperties = element.Elements<Run>()
                                              .FirstOrDefault()?
                                              .RunProperties?
                                              .CloneNode(deep: true) as RunProperties;

        return CreateRun(text,
                         runProperties);
    }

    private static Run CreateRun(string text,
                                 RunProperties? runProperties)
    {
        Run run = new Run(new Text(text));

        // A second clone is made so the same properties object could be used for several runs;
        // RunProperties must come first in a run.
        if (runProperties != null)
            run.PrependChild(runProperties.CloneNode(deep: true));

        return run;
    }

    private static string GetParagraphText(Paragraph paragraph)
    {
        return string.Concat(paragraph.Elements<Run>()
                                      .SelectMany(run => run.Elements<Text>())
                                      .Select(text => text.Text));
    }
}
