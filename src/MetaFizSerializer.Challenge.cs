/*
 * Hand-written protobuf serialization of challenge objects for a TypeModel. The base Write first
 * emits the object's runtime subtype as a length-delimited sub-message under one of the fields
 * 100–107, holding that subtype's own fields. It then writes the shared fields 1–19 into the same
 * outer message, leaving out any value equal to its omitted default. The base Read accepts fields
 * in any order and creates the object lazily. When a subtype field arrives, Read switches to an
 * instance of that subtype that carries over any base values already read, and lets the subtype's
 * Read fill the body. The Recipe and BeerBatch pairs read and write the bodies of two of those
 * subtypes.
 */
using System;
using System.Collections.Generic;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel
{
	/// <summary>
	/// Writes one challenge into a message that is already open. The subtype block comes before the
	/// base fields, so a reader meets the subtype tag first and can build the right concrete
	/// instance before any base value arrives. Each subtype body sits in its own length-delimited
	/// field, so its inner field numbers 1, 2, … do not clash with the base fields 1–19 written
	/// afterwards.
	/// </summary>
	private static void Write(MetaChallenge challenge, ProtoWriter writer)
	{
		// Subtypes are tested one after another and only the first match is written. Whether or
		// not one matches, execution continues to the base fields below.
		MetaChallengeBeerBatch metaChallengeBeerBatch = challenge as MetaChallengeBeerBatch;
		if (challenge is MetaChallengeBeerBatch)
		{
			// Field 100 tags the beer-batch subtype. StartSubItem opens the length-delimited body
			// and EndSubItem closes it with the returned token, so the two calls must stay paired
			// around the nested Write.
			ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, writer);
			SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
			MetaFizSerializer.Write(metaChallengeBeerBatch, writer);
			ProtoBuf.ProtoWriter.EndSubItem(st, writer);
		}
		else
		{
			MetaChallengeCurrency metaChallengeCurrency = challenge as MetaChallengeCurrency;
			if (challenge is MetaChallengeCurrency)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
				SubItemToken st2 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				MetaFizSerializer.Write(metaChallengeCurrency, writer);
				ProtoBuf.ProtoWriter.EndSubItem(st2, writer);
			}
			else
			{
				MetaChallengeMarketplace metaChallengeMarketplace = challenge as MetaChallengeMarketplace;
				if (challenge is MetaChallengeMarketplace)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.String, writer);
					SubItemToken st3 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
					MetaFizSerializer.Write(metaChallengeMarketplace, writer);
					ProtoBuf.ProtoWriter.EndSubItem(st3, writer);
				}
				else
				{
					MetaChallengeMisc metaChallengeMisc = challenge as MetaChallengeMisc;
					if (challenge is MetaChallengeMisc)
					{
						ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.String, writer);
						SubItemToken st4 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
						MetaFizSerializer.Write(metaChallengeMisc, writer);
						ProtoBuf.ProtoWriter.EndSubItem(st4, writer);
					}
					else
					{
						MetaChallengeRecipe metaChallengeRecipe = challenge as MetaChallengeRecipe;
						if (challenge is MetaChallengeRecipe)
						{
							ProtoBuf.ProtoWriter.WriteFieldHeader(104, ProtoBuf.WireType.String, writer);
							SubItemToken st5 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
							MetaFizSerializer.Write(metaChallengeRecipe, writer);
							ProtoBuf.ProtoWriter.EndSubItem(st5, writer);
						}
						else
						{
							MetaChallengeSale metaChallengeSale = challenge as MetaChallengeSale;
							if (challenge is MetaChallengeSale)
							{
								ProtoBuf.ProtoWriter.WriteFieldHeader(105, ProtoBuf.WireType.String, writer);
								SubItemToken st6 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
								MetaFizSerializer.Write(metaChallengeSale, writer);
								ProtoBuf.ProtoWriter.EndSubItem(st6, writer);
							}
							else
							{
								MetaChallengeEmployee metaChallengeEmployee = challenge as MetaChallengeEmployee;
								if (challenge is MetaChallengeEmployee)
								{
									ProtoBuf.ProtoWriter.WriteFieldHeader(106, ProtoBuf.WireType.String, writer);
									SubItemToken st7 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
									MetaFizSerializer.Write(metaChallengeEmployee, writer);
									ProtoBuf.ProtoWriter.EndSubItem(st7, writer);
								}
								else
								{
									MetaChallengeCompletion metaChallengeCompletion = challenge as MetaChallengeCompletion;
									if (challenge is MetaChallengeCompletion)
									{
										ProtoBuf.ProtoWriter.WriteFieldHeader(107, ProtoBuf.WireType.String, writer);
										SubItemToken st8 = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
										MetaFizSerializer.Write(metaChallengeCompletion, writer);
										ProtoBuf.ProtoWriter.EndSubItem(st8, writer);
									}
									else if (challenge.GetType() != typeof(MetaChallenge))
									{
										// Reached only when no listed subtype matched. A plain
										// MetaChallenge passes this check and gets only the base
										// fields. Any other derived type throws here instead of
										// being written without its extra data.
										TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallenge), challenge.GetType());
									}
								}
							}
						}
					}
				}
			}
		}
		// Each base field is written only when it differs from its omitted value. Secret and
		// recommended are sent only when true.
		bool secret = challenge.secret;
		if (secret)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(secret, writer);
		}
		bool recommended = challenge.recommended;
		if (recommended)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(recommended, writer);
		}
		// Zero is the omitted sort order, so only nonzero values take up space on the wire.
		int sortOrderZeroIsFirst = challenge.sortOrderZeroIsFirst;
		if (sortOrderZeroIsFirst != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(sortOrderZeroIsFirst, writer);
		}
		// Unlike the flags above, resetOnNewGamePlus and expandedByDefault are sent only when
		// false. A true value is not on the wire, so on reading, fields 4 and 5 keep whatever the
		// freshly created object already holds.
		bool resetOnNewGamePlus = challenge.resetOnNewGamePlus;
		if (!resetOnNewGamePlus)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(resetOnNewGamePlus, writer);
		}
		bool expandedByDefault = challenge.expandedByDefault;
		if (!expandedByDefault)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(expandedByDefault, writer);
		}
		// Category is sent as its wire number, with Progression as 1 and Ultimate as 2. Any other
		// nonzero value throws rather than writing a number the reader would not map. A zero
		// category is not written at all.
		EChallengeCategory category = challenge.category;
		if (category != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			EChallengeCategory category2 = category;
			if (category2 != 0)
			{
				if (category2 != EChallengeCategory.Progression)
				{
					if (category2 != EChallengeCategory.Ultimate)
					{
						ProtoBuf.ProtoWriter.ThrowEnumException(writer, category2);
					}
					else
					{
						ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					}
				}
				else
				{
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				}
			}
			else
			{
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
			}
		}
		// numTimesRequired is omitted at 1 rather than 0. For example, 3 writes field 7 = 3, while
		// 1 writes nothing and 0 writes field 7 = 0.
		int numTimesRequired = challenge.numTimesRequired;
		if (numTimesRequired != 1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(numTimesRequired, writer);
		}
		int numTimesMet = challenge.numTimesMet;
		if (numTimesMet != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(numTimesMet, writer);
		}
		// Each text field is written only when not null, so an empty string is still sent.
		string secretRewardDescription = challenge.secretRewardDescription;
		if (secretRewardDescription != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(secretRewardDescription, writer);
		}
		string secretDescription = challenge.secretDescription;
		if (secretDescription != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(secretDescription, writer);
		}
		string description = challenge.description;
		if (description != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(description, writer);
		}
		string overrideRewardDescription = challenge.overrideRewardDescription;
		if (overrideRewardDescription != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(overrideRewardDescription, writer);
		}
		string messageTitle = challenge.messageTitle;
		if (messageTitle != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(messageTitle, writer);
		}
		// Each element becomes its own occurrence of field 14. Null elements are dropped, so {
		// "a", null, "b" } is read back as the two-element array { "a", "b" } and every later
		// index shifts down by one.
		string[] availableMessages = challenge.availableMessages;
		if (availableMessages != null)
		{
			for (int i = 0; i < availableMessages.Length; i++)
			{
				string text = availableMessages[i];
				if (text != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(text, writer);
				}
			}
		}
		// Same element-by-element encoding as above, under field 15.
		string[] successMessages = challenge.successMessages;
		if (successMessages != null)
		{
			for (int j = 0; j < successMessages.Length; j++)
			{
				string text2 = successMessages[j];
				if (text2 != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(text2, writer);
				}
			}
		}
		// Same encoding again, under field 16.
		string[] failureMessages = challenge.failureMessages;
		if (failureMessages != null)
		{
			for (int k = 0; k < failureMessages.Length; k++)
			{
				string text3 = failureMessages[k];
				if (text3 != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(text3, writer);
				}
			}
		}
		// The linked challenge ids use -1 as the omitted value, so an id of 0 is still written.
		int prevChallengeId = challenge.prevChallengeId;
		if (prevChallengeId != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(prevChallengeId, writer);
		}
		int nextChallengeId = challenge.nextChallengeId;
		if (nextChallengeId != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(nextChallengeId, writer);
		}
		// Sent only when true, like the first two flags.
		bool showAlertAfterMessages = challenge.showAlertAfterMessages;
		if (showAlertAfterMessages)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(showAlertAfterMessages, writer);
		}
	}

	/// <summary>
	/// Reads one challenge message until ReadFieldHeader returns zero or less, which means the
	/// message has ended. It returns the filled object, which can be a different, derived instance
	/// from the one passed in, so callers must use the return value. A null argument means no
	/// object exists yet. Each branch creates a plain MetaChallenge on first need and registers it
	/// with NoteObject, so the reader's reference tracking knows about it before any field is
	/// stored.
	/// </summary>
	private static MetaChallenge Read(MetaChallenge challenge, ProtoReader reader)
	{
		int i;
		EChallengeCategory category;
		// Field numbers are matched in a chain running from 1 to 19 and then 100 to 107. Fields
		// may arrive in any order and may repeat. A repeated scalar ends with the last value read.
		while ((i = reader.ReadFieldHeader()) > 0)
		{
			if (i != 1)
			{
				if (i != 2)
				{
					if (i != 3)
					{
						if (i != 4)
						{
							if (i != 5)
							{
								if (i != 6)
								{
									if (i != 7)
									{
										if (i != 8)
										{
											if (i != 9)
											{
												if (i != 10)
												{
													if (i != 11)
													{
														if (i != 12)
														{
															if (i != 13)
															{
																if (i != 14)
																{
																	if (i != 15)
																	{
																		if (i != 16)
																		{
																			if (i != 17)
																			{
																				if (i != 18)
																				{
																					if (i != 19)
																					{
																						if (i != 100)
																						{
																							if (i != 101)
																							{
																								if (i != 102)
																								{
																									if (i != 103)
																									{
																										if (i != 104)
																										{
																											if (i != 105)
																											{
																												if (i != 106)
																												{
																													if (i != 107)
																													{
																														// Unknown field numbers are skipped. An object is
																														// still created first, so the method never returns
																														// null even when only unknown fields arrive.
																														if (challenge == null)
																														{
																															ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																														}
																														reader.SkipField();
																													}
																													else
																													{
																														// Field 107 holds the completion subtype. If base
																														// fields were already read into an instance of
																														// another type, a new completion object is created
																														// and registered, and Merge copies the existing
																														// state into it, so no value already read is lost.
																														// An object that is already a completion is reused
																														// as it is.
																														if (challenge != null && !(challenge is MetaChallengeCompletion))
																														{
																															MetaChallengeCompletion completion = new MetaChallengeCompletion();
																															ProtoReader.NoteObject(completion, reader);
																															challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, completion);
																														}
																														// If challenge is still null here, the cast passes
																														// null and the subtype Read creates the instance.
																														// The returned object replaces challenge, so any
																														// base field read afterwards lands on the subtype
																														// instance.
																														SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																														challenge = MetaFizSerializer.Read((MetaChallengeCompletion)challenge, reader);
																														ProtoBuf.ProtoReader.EndSubItem(token, reader);
																													}
																												}
																												else
																												{
																													// Field 106 holds the employee subtype. It is
																													// handled with the same convert, merge and
																													// nested-read steps as field 107.
																													if (challenge != null && !(challenge is MetaChallengeEmployee))
																													{
																														MetaChallengeEmployee employee = new MetaChallengeEmployee();
																														ProtoReader.NoteObject(employee, reader);
																														challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, employee);
																													}
																													SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																													challenge = MetaFizSerializer.Read((MetaChallengeEmployee)challenge, reader);
																													ProtoBuf.ProtoReader.EndSubItem(token, reader);
																												}
																											}
																											else
																											{
																												// Field 105 holds the sale subtype, handled with the
																												// same steps.
																												if (challenge != null && !(challenge is MetaChallengeSale))
																												{
																													MetaChallengeSale sale = new MetaChallengeSale();
																													ProtoReader.NoteObject(sale, reader);
																													challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, sale);
																												}
																												SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																												challenge = MetaFizSerializer.Read((MetaChallengeSale)challenge, reader);
																												ProtoBuf.ProtoReader.EndSubItem(token, reader);
																											}
																										}
																										else
																										{
																											// Field 104 holds the recipe subtype. Its body is
																											// read by the recipe Read below.
																											if (challenge != null && !(challenge is MetaChallengeRecipe))
																											{
																												MetaChallengeRecipe recipe = new MetaChallengeRecipe();
																												ProtoReader.NoteObject(recipe, reader);
																												challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, recipe);
																											}
																											SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																											challenge = MetaFizSerializer.Read((MetaChallengeRecipe)challenge, reader);
																											ProtoBuf.ProtoReader.EndSubItem(token, reader);
																										}
																									}
																									else
																									{
																										// Field 103 holds the misc subtype, handled with the
																										// same steps.
																										if (challenge != null && !(challenge is MetaChallengeMisc))
																										{
																											MetaChallengeMisc misc = new MetaChallengeMisc();
																											ProtoReader.NoteObject(misc, reader);
																											challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, misc);
																										}
																										SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																										challenge = MetaFizSerializer.Read((MetaChallengeMisc)challenge, reader);
																										ProtoBuf.ProtoReader.EndSubItem(token, reader);
																									}
																								}
																								else
																								{
																									// Field 102 holds the marketplace subtype, handled
																									// with the same steps.
																									if (challenge != null && !(challenge is MetaChallengeMarketplace))
																									{
																										MetaChallengeMarketplace marketplace = new MetaChallengeMarketplace();
																										ProtoReader.NoteObject(marketplace, reader);
																										challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, marketplace);
																									}
																									SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																									challenge = MetaFizSerializer.Read((MetaChallengeMarketplace)challenge, reader);
																									ProtoBuf.ProtoReader.EndSubItem(token, reader);
																								}
																							}
																							else
																							{
																								// Field 101 holds the currency subtype, handled with
																								// the same steps.
																								if (challenge != null && !(challenge is MetaChallengeCurrency))
																								{
																									MetaChallengeCurrency currency = new MetaChallengeCurrency();
																									ProtoReader.NoteObject(currency, reader);
																									challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, currency);
																								}
																								SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																								challenge = MetaFizSerializer.Read((MetaChallengeCurrency)challenge, reader);
																								ProtoBuf.ProtoReader.EndSubItem(token, reader);
																							}
																						}
																						else
																						{
																							// Field 100 holds the beer-batch subtype. Write
																							// emits the subtype field before any base field, so
																							// for data it produced challenge is still null here
																							// and no Merge runs. The merge path only matters
																							// when base fields precede the subtype tag.
																							if (challenge != null && !(challenge is MetaChallengeBeerBatch))
																							{
																								MetaChallengeBeerBatch beerBatch = new MetaChallengeBeerBatch();
																								ProtoReader.NoteObject(beerBatch, reader);
																								challenge = (MetaChallenge)ProtoBuf.ProtoReader.Merge(reader, challenge, beerBatch);
																							}
																							SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
																							challenge = MetaFizSerializer.Read((MetaChallengeBeerBatch)challenge, reader);
																							ProtoBuf.ProtoReader.EndSubItem(token, reader);
																						}
																					}
																					else
																					{
																						if (challenge == null)
																						{
																							ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																						}
																						// Booleans and integers assign the value just read,
																						// overwriting any earlier occurrence.
																						challenge.showAlertAfterMessages = reader.ReadBoolean();
																					}
																				}
																				else
																				{
																					if (challenge == null)
																					{
																						ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																					}
																					challenge.nextChallengeId = reader.ReadInt32();
																				}
																			}
																			else
																			{
																				if (challenge == null)
																				{
																					ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																				}
																				challenge.prevChallengeId = reader.ReadInt32();
																			}
																		}
																		else
																		{
																			if (challenge == null)
																			{
																				ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																			}
																			// Reads a run of consecutive field-16 entries in one
																			// pass. TryReadFieldHeader consumes the next header
																			// only when it carries the same field number and
																			// otherwise leaves it for the outer loop.
																			List<string> messages = new List<string>();
																			int fieldNumber = reader.FieldNumber;
																			do
																			{
																				messages.Add(reader.ReadString());
																			}
																			while (reader.TryReadFieldHeader(fieldNumber));
																			// New entries are appended to any array already
																			// present rather than replacing it. For example, 2
																			// existing messages plus 3 read here give an array
																			// of 5, with the old entries at indexes 0–1 and the
																			// new ones at 2–4. A later, non-adjacent run of
																			// field 16 is appended the same way on a later pass
																			// of the loop.
																			string[] existing = challenge.failureMessages;
																			int count;
																			if (existing == null)
																			{
																				count = 0;
																			}
																			else
																			{
																				count = existing.Length;
																			}
																			// The array is rebuilt each time, so the field ends
																			// up holding a new array and the old one is left
																			// unchanged.
																			string[] merged = new string[count + messages.Count];
																			if (count != 0)
																			{
																				existing.CopyTo(merged, 0);
																			}
																			messages.CopyTo(merged, count);
																			if (merged != null)
																			{
																				challenge.failureMessages = merged;
																			}
																		}
																	}
																	else
																	{
																		if (challenge == null)
																		{
																			ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																		}
																		// Same run-reading and append-by-copy as for
																		// failureMessages, here for field 15 into
																		// successMessages.
																		List<string> messages = new List<string>();
																		int fieldNumber = reader.FieldNumber;
																		do
																		{
																			messages.Add(reader.ReadString());
																		}
																		while (reader.TryReadFieldHeader(fieldNumber));
																		string[] existing = challenge.successMessages;
																		int count;
																		if (existing == null)
																		{
																			count = 0;
																		}
																		else
																		{
																			count = existing.Length;
																		}
																		string[] merged = new string[count + messages.Count];
																		if (count != 0)
																		{
																			existing.CopyTo(merged, 0);
																		}
																		messages.CopyTo(merged, count);
																		if (merged != null)
																		{
																			challenge.successMessages = merged;
																		}
																	}
																}
																else
																{
																	if (challenge == null)
																	{
																		ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																	}
																	// Same run-reading and append-by-copy, here for
																	// field 14 into availableMessages.
																	List<string> messages = new List<string>();
																	int fieldNumber = reader.FieldNumber;
																	do
																	{
																		messages.Add(reader.ReadString());
																	}
																	while (reader.TryReadFieldHeader(fieldNumber));
																	string[] existing = challenge.availableMessages;
																	int count;
																	if (existing == null)
																	{
																		count = 0;
																	}
																	else
																	{
																		count = existing.Length;
																	}
																	string[] merged = new string[count + messages.Count];
																	if (count != 0)
																	{
																		existing.CopyTo(merged, 0);
																	}
																	messages.CopyTo(merged, count);
																	if (merged != null)
																	{
																		challenge.availableMessages = merged;
																	}
																}
															}
															else
															{
																if (challenge == null)
																{
																	ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
																}
																// A null result leaves the earlier title in place.
																// Otherwise the last occurrence of field 13 wins.
																string text = reader.ReadString();
																if (text != null)
																{
																	challenge.messageTitle = text;
																}
															}
														}
														else
														{
															if (challenge == null)
															{
																ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
															}
															// Same rule for the override reward text, field 12.
															string text = reader.ReadString();
															if (text != null)
															{
																challenge.overrideRewardDescription = text;
															}
														}
													}
													else
													{
														if (challenge == null)
														{
															ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
														}
														// Same rule for the description, field 11.
														string text = reader.ReadString();
														if (text != null)
														{
															challenge.description = text;
														}
													}
												}
												else
												{
													if (challenge == null)
													{
														ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
													}
													// Same rule for the secret description, field 10.
													string text = reader.ReadString();
													if (text != null)
													{
														challenge.secretDescription = text;
													}
												}
											}
											else
											{
												if (challenge == null)
												{
													ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
												}
												// Same rule for the secret reward text, field 9.
												string text = reader.ReadString();
												if (text != null)
												{
													challenge.secretRewardDescription = text;
												}
											}
										}
										else
										{
											if (challenge == null)
											{
												ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
											}
											challenge.numTimesMet = reader.ReadInt32();
										}
									}
									else
									{
										if (challenge == null)
										{
											ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
										}
										// If field 7 is absent, numTimesRequired keeps whatever
										// value the object already had, matching the writer's
										// omission of 1.
										challenge.numTimesRequired = reader.ReadInt32();
									}
								}
								else
								{
									if (challenge == null)
									{
										ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
									}
									// Only the wire numbers 0, 1 and 2 map to a category: 0 to the
									// zero value, 1 to Progression and 2 to Ultimate. Any other
									// number goes to ThrowEnumException, mirroring the writer's
									// mapping.
									int categoryValue = reader.ReadInt32();
									if (categoryValue != 0)
									{
										if (categoryValue != 1)
										{
											if (categoryValue != 2)
											{
												reader.ThrowEnumException(typeof(EChallengeCategory), categoryValue);
												category = 0;
											}
											else
											{
												category = EChallengeCategory.Ultimate;
											}
										}
										else
										{
											category = EChallengeCategory.Progression;
										}
									}
									else
									{
										category = 0;
									}
									challenge.category = category;
								}
							}
							else
							{
								if (challenge == null)
								{
									ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
								}
								// With no field 5 present this flag keeps the object's existing
								// value, because the writer sends it only when false.
								challenge.expandedByDefault = reader.ReadBoolean();
							}
						}
						else
						{
							if (challenge == null)
							{
								ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
							}
							challenge.resetOnNewGamePlus = reader.ReadBoolean();
						}
					}
					else
					{
						if (challenge == null)
						{
							ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
						}
						challenge.sortOrderZeroIsFirst = reader.ReadInt32();
					}
				}
				else
				{
					if (challenge == null)
					{
						ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
					}
					challenge.recommended = reader.ReadBoolean();
				}
			}
			else
			{
				if (challenge == null)
				{
					ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
				}
				challenge.secret = reader.ReadBoolean();
			}
		}
		// An empty message still yields a fresh, registered MetaChallenge rather than null.
		if (challenge == null)
		{
			ProtoReader.NoteObject(challenge = new MetaChallenge(), reader);
		}
		return challenge;
	}

	/// <summary>
	/// Writes the recipe subtype's body inside the sub-message opened by the base Write. The
	/// exact-type check throws for any class further derived from MetaChallengeRecipe instead of
	/// writing it as a plain recipe.
	/// </summary>
	private static void Write(MetaChallengeRecipe challenge, ProtoWriter writer)
	{
		if (challenge.GetType() != typeof(MetaChallengeRecipe))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeRecipe), challenge.GetType());
		}
		// -1 is the omitted value, so a threshold of 0 is still written as field 1 = 0.
		int numRecipesUnlockedGreaterThanOrEqualTo = challenge.numRecipesUnlockedGreaterThanOrEqualTo;
		if (numRecipesUnlockedGreaterThanOrEqualTo != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(numRecipesUnlockedGreaterThanOrEqualTo, writer);
		}
	}

	/// <summary>
	/// Reads the recipe body from the sub-message the base Read opened. When the base Read passed
	/// null, the recipe is created and registered here, so the returned object is never null. Only
	/// field 1 is known; any other field is skipped after the object exists.
	/// </summary>
	private static MetaChallengeRecipe Read(MetaChallengeRecipe challenge, ProtoReader reader)
	{
		int i;
		while ((i = reader.ReadFieldHeader()) > 0)
		{
			if (i != 1)
			{
				if (challenge == null)
				{
					ProtoReader.NoteObject(challenge = new MetaChallengeRecipe(), reader);
				}
				reader.SkipField();
			}
			else
			{
				if (challenge == null)
				{
					ProtoReader.NoteObject(challenge = new MetaChallengeRecipe(), reader);
				}
				// If field 1 is absent, the threshold keeps the object's current value, which
				// pairs with the writer omitting -1.
				int numRecipesUnlockedGreaterThanOrEqualTo = reader.ReadInt32();
				challenge.numRecipesUnlockedGreaterThanOrEqualTo = numRecipesUnlockedGreaterThanOrEqualTo;
			}
		}
		if (challenge == null)
		{
			ProtoReader.NoteObject(challenge = new MetaChallengeRecipe(), reader);
		}
		return challenge;
	}

	/// <summary>
	/// Writes the beer-batch body inside its sub-message. Each of the four values is a field from 1
	/// to 4 and is left out at -1, so 0 is still sent. For example, quality 5 with yield, recipe id
	/// and total all at -1 writes only field 1 = 5. Any class derived further from
	/// MetaChallengeBeerBatch throws before anything is written.
	/// </summary>
	private static void Write(MetaChallengeBeerBatch challenge, ProtoWriter writer)
	{
		if (challenge.GetType() != typeof(MetaChallengeBeerBatch))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeBeerBatch), challenge.GetType());
		}
		int batchQualityGreaterThanOrEqualTo = challenge.batchQualityGreaterThanOrEqualTo;
		if (batchQualityGreaterThanOrEqualTo != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(batchQualityGreaterThanOrEqualTo, writer);
		}
		int batchYieldGreaterThanOrEqualTo = challenge.batchYieldGreaterThanOrEqualTo;
		if (batchYieldGreaterThanOrEqualTo != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(batchYieldGreaterThanOrEqualTo, writer);
		}
		int isRecipeId = challenge.isRecipeId;
		if (isRecipeId != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(isRecipeId, writer);
		}
		int totalBatchesBrewedGreaterThanOrEqualTo = challenge.totalBatchesBrewedGreaterThanOrEqualTo;
		if (totalBatchesBrewedGreaterThanOrEqualTo != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(totalBatchesBrewedGreaterThanOrEqualTo, writer);
		}
	}
}
