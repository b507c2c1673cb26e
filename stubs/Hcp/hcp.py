# Stand-in for the HCP "Best POS" device's PC program (PC-PRINTER mode), the program that KasaBest
# (ZaltaRio.FP) exchanges files with in c:\HCP\. It picks up what the driver
# puts in TO_FP once TO_FP\CMD.OK appears: command files CMD_*.XML, article uploads PLU_*.XML and
# whole receipts RCP_*.XML. For each it writes its data files and FROM_FP\<name>.OK or .ERR first,
# removes the file, and only then deletes TO_FP\CMD.OK (the driver's pickup signal). It keeps the
# device's state (day totals, closure number, tax rates, articles, cash, journal) in state.json and
# prints receipts and reports to paper.txt, both in the state folder.
#
# Without MONO_IOMAP, Mono takes the code's c:\HCP\... names as plain file names in the working
# folder, so the folder watched here holds files named like "c:\HCP\TO_FP\CMD.OK".
#
# Usage: /usr/bin/python3 hcp.py WATCHED_FOLDER STATE_FOLDER
import json
import os
import sys
import time
import xml.etree.ElementTree as ET
from datetime import datetime

TO_FP = 'c:\\HCP\\TO_FP\\'
FROM_FP = 'c:\\HCP\\FROM_FP\\'
PAY_KINDS = ['GOTOVINA', 'KARTICA', 'CEK', 'VIRMAN', 'KREDIT']  # PAY codes 0..4, the order of z_state's PAY rows


class Refused(Exception):
    pass


def new_day():
    return {'receipts': 0, 'tax': [0] * 6, 'pay': [0] * 5, 'cash_in': 0, 'cash_out': 0}


def cents(text):
    try:
        return int(round(float(text) * 100))
    except (TypeError, ValueError):
        raise Refused('Neispravan iznos: %r' % (text,))


def money(c):
    return '%d.%02d' % (c // 100, c % 100) if c >= 0 else '-' + money(-c)


class Device:
    def __init__(self, folder, state_folder):
        self.folder, self.state_folder = folder, state_folder
        self.state_file = os.path.join(state_folder, 'state.json')
        self.state = {'z_no': 0, 'receipt_no': 0, 'ibfm': 'HC01000123', 'pib': '02000001',
                      'vats': ['21.00', '7.00', '0.00', '21.00', '7.00', '0.00'],
                      'articles': {}, 'day': new_day(), 'journal': [], 'display': ['', '']}
        if os.path.exists(self.state_file):
            with open(self.state_file) as f:
                self.state.update(json.load(f))

    # ---- files -------------------------------------------------------------------------------
    def path(self, name):
        return os.path.join(self.folder, name)

    def write(self, name, text):
        tmp = self.path('.hcp-tmp')
        with open(tmp, 'w', encoding='utf-8') as f:
            f.write(text)
        os.replace(tmp, self.path(name))

    def write_xml(self, name, root):
        self.write(name, '<?xml version="1.0" standalone="yes"?>\n' + ET.tostring(root, encoding='unicode'))

    def save(self):
        tmp = self.state_file + '.tmp'
        with open(tmp, 'w') as f:
            json.dump(self.state, f, indent=1)
        os.replace(tmp, self.state_file)

    def paper(self, lines):
        stamp = datetime.now().strftime('%d.%m.%Y %H:%M:%S')
        lines = [stamp] + lines + ['-' * 32]
        self.state['journal'].extend(lines)
        with open(os.path.join(self.state_folder, 'paper.txt'), 'a', encoding='utf-8') as f:
            f.write('\n'.join(lines) + '\n')

    # ---- one pickup: every file waiting in TO_FP, then CMD.OK is removed ----------------------
    def poll(self):
        go = self.path(TO_FP + 'CMD.OK')
        if not os.path.exists(go):
            return
        waiting = [n for n in os.listdir(self.folder)
                   if n.startswith(TO_FP) and n.upper().endswith('.XML') and os.path.isfile(self.path(n))]
        for name in sorted(waiting, key=lambda n: os.path.getmtime(self.path(n))):
            ime = name[len(TO_FP):]
            try:
                root = ET.parse(self.path(name)).getroot()
                kind = ime.upper()[:4]
                if kind == 'PLU_':
                    self.plu(rows(root))
                elif kind == 'RCP_':
                    self.receipt(rows(root))
                else:
                    for data in rows(root):
                        self.command(data)
                reply, text = '.OK', ''
            except (Refused, ET.ParseError, ValueError) as e:
                reply, text = '.ERR', str(e)
            log('%s -> %s %s' % (ime, reply, text))
            self.save()
            self.write(FROM_FP + ime[:-4] + reply, text)
            os.remove(self.path(name))
        os.remove(go)

    # ---- commands (CMD attribute of COMMAND/DATA) ---------------------------------------------
    def command(self, data):
        cmd = data.get('CMD')
        s, day = self.state, self.state['day']
        if cmd in ('X_REPORT', 'Z_REPORT', 'SUMMARY_REPORT'):
            title = {'X_REPORT': 'X IZVJESTAJ', 'Z_REPORT': 'Z IZVJESTAJ %d' % (s['z_no'] + 1),
                     'SUMMARY_REPORT': 'ZBIRNI IZVJESTAJ'}[cmd]
            self.paper([title, 'RACUNA: %d' % day['receipts']]
                       + ['PROMET %s (%s%%): %s' % ('ABCDEF'[i], s['vats'][i], money(c)) for i, c in enumerate(day['tax'])]
                       + ['%s: %s' % (PAY_KINDS[i], money(c)) for i, c in enumerate(day['pay'])]
                       + ['UKUPNO: %s' % money(sum(day['tax'])), 'POLOG: %s' % money(day['cash_in']),
                          'ISPLATA: %s' % money(day['cash_out']), 'U KASI: %s' % money(self.drawer())])
            if cmd == 'Z_REPORT':
                s['z_no'] += 1
                s['day'] = new_day()
        elif cmd == 'Z_STATE':
            root = ET.Element('ZStates')
            ET.SubElement(root, 'Z_STATE', NO=str(s['z_no'] + 1))
            for c in day['pay']:
                ET.SubElement(root, 'PAY', AMOUNT=str(c))
            for c in day['tax']:
                ET.SubElement(root, 'TAX', AMOUNT=str(c))
            ET.SubElement(root, 'NTAX', AMOUNT='0')
            self.write_xml(FROM_FP + 'z_state.xml', root)
        elif cmd == 'DEVICE_STATE':
            self.write_xml(FROM_FP + 'register_state.xml', ET.Element(
                'DEVICE_STATE', IBFM=s['ibfm'], PIB=s['pib'], Z_NO=str(s['z_no']),
                TIME=datetime.now().strftime('%Y-%m-%d,%H:%M:%S')))
        elif cmd == 'READ_VATS':
            root = ET.Element('VATS')
            ET.SubElement(root, 'DATA', {'PS%d' % i: v for i, v in enumerate(s['vats'])})
            self.write_xml(FROM_FP + 'vats.xml', root)
        elif cmd == 'READ_PLU':
            root = ET.Element('PLU_BASE')
            for a in s['articles'].values():
                ET.SubElement(root, 'DATA', DESCRIPTION=a['DSC'], BARCODE=a['BCR'], PRICE=a['PRC'], VAT=a['VAT'],
                              FREE_PRICE='0', MEASURE=a['MES'], DEPARTMENT=a['DEP'], SOLD=a['SOLD'], LAGER=a['LGR'])
            self.write_xml(FROM_FP + 'articles.xml', root)
        elif cmd == 'PRINT_PLU_BASE':
            self.paper(['ARTIKLI'] + ['%s %s %s %s' % (a['BCR'], a['DSC'], a['PRC'], 'ABCDEF'[int(a['VAT'])])
                                      for a in s['articles'].values()])
        elif cmd == 'DELETE_ALL_PLU':
            s['articles'] = {}
        elif cmd in ('CASH_IN', 'CASH_OUT'):
            c = cents(data.get('VALUE'))
            if c <= 0:
                raise Refused('Iznos mora biti veci od nule')
            if cmd == 'CASH_OUT' and c > self.drawer():
                raise Refused('Nema dovoljno gotovine u kasi: %s' % money(self.drawer()))
            day['cash_in' if cmd == 'CASH_IN' else 'cash_out'] += c
            self.paper(['POLOG' if cmd == 'CASH_IN' else 'ISPLATA', money(c)])
        elif cmd == 'JOURNAL_READ':
            self.write(FROM_FP + 'journal.txt', '\n'.join(s['journal']) + '\n')
        elif cmd == 'JOURNAL_DELETE':
            s['journal'] = []
        elif cmd == 'DISPLAY':
            s['display'] = [data.get('ROW_1') or '', data.get('ROW_2') or '']
        elif cmd == 'STORNO_RECEIPT':
            pass  # a receipt comes as one file, so none is ever left open here
        elif cmd in ('BEEP', 'ROLL_PAPER', 'OPEN_DRAWER', 'RECEIPT_STATE', 'GLOBAL_SURCHARGE_DISCOUNT'):
            pass
        else:
            raise Refused('Nepoznata komanda: %s' % cmd)

    def drawer(self):
        day = self.state['day']
        return day['cash_in'] - day['cash_out'] + day['pay'][0]

    # ---- article upload (PLU DATA rows: BCR VAT MES DEP DSC PRC AMN LGR) ----------------------
    def plu(self, data_rows):
        for r in data_rows:
            if not r.get('BCR') or r.get('VAT') not in list('012345') or not (r.get('DSC') or '').strip():
                raise Refused('Neispravan artikal: %s' % json.dumps(r))
            cents(r.get('PRC'))
            old = self.state['articles'].get(r['BCR'], {})
            self.state['articles'][r['BCR']] = {
                'BCR': r['BCR'], 'VAT': r['VAT'], 'MES': r.get('MES') or '0', 'DEP': r.get('DEP') or '1',
                'DSC': r['DSC'].strip(), 'PRC': r['PRC'], 'LGR': r.get('LGR') or '0', 'SOLD': old.get('SOLD', '0')}

    # ---- whole receipt (RECEIPT DATA rows: items, then payments with AMN and PAY) -------------
    def receipt(self, data_rows):
        s = self.state
        items, pays, total = [], [0] * 5, 0
        for r in data_rows:
            if r.get('PAY') is not None and not r.get('BCR'):
                kind = int(r['PAY'])
                if not 0 <= kind < 5:
                    raise Refused('Nepoznat nacin placanja: %s' % r['PAY'])
                pays[kind] += cents(r.get('AMN'))
                continue
            art = s['articles'].get(r.get('BCR'))
            if art is None:
                raise Refused('Artikal %s nije definisan' % r.get('BCR'))
            if r.get('VAT') not in list('012345'):
                raise Refused('Neispravna poreska stopa: %s' % r.get('VAT'))
            qty = float(r.get('AMN') or 0)
            if qty <= 0:
                raise Refused('Neispravna kolicina: %s' % r.get('AMN'))
            value = int(round(cents(r.get('PRC')) * qty))
            if r.get('DS_VALUE'):
                change = int(round(value * float(r['DS_VALUE']) / 100))
                value += -change if r.get('DISCOUNT') == 'true' else change
            items.append((r, art, qty, value))
            total += value
        if not items:
            raise Refused('Racun nema stavki')
        paid = sum(pays)
        if paid < total:
            raise Refused('Placeno %s od %s' % (money(paid), money(total)))
        rest = paid - total
        if rest > pays[0]:
            raise Refused('Kusur se vraca samo u gotovini')
        pays[0] -= rest
        day = s['day']
        s['receipt_no'] += 1
        day['receipts'] += 1
        lines = ['FISKALNI RACUN %d' % s['receipt_no']]
        for r, art, qty, value in items:
            day['tax'][int(r['VAT'])] += value
            art['SOLD'] = '%g' % (float(art['SOLD']) + qty)
            art['LGR'] = '%.3f' % (float(art['LGR'] or 0) - qty)
            lines.append('%s %g x %s = %s %s' % (r.get('DSC'), qty, r.get('PRC'), money(value), 'ABCDEF'[int(r['VAT'])]))
        for i, c in enumerate(pays):
            day['pay'][i] += c
            if c:
                lines.append('%s: %s' % (PAY_KINDS[i], money(c)))
        self.paper(lines + ['UKUPNO: %s' % money(total), 'KUSUR: %s' % money(rest)])


def rows(root):
    """Each DATA element as a dict, whether its values are attributes or child elements."""
    out = []
    for d in root.iter('DATA'):
        r = dict(d.attrib)
        r.update({c.tag: c.text for c in d})
        out.append(r)
    return out


def log(text):
    print(datetime.now().strftime('%H:%M:%S.%f')[:-3], text, flush=True)


def main():
    folder, state_folder = sys.argv[1], sys.argv[2]
    os.makedirs(folder, exist_ok=True)
    os.makedirs(state_folder, exist_ok=True)
    dev = Device(folder, state_folder)
    log('HCP stand-in watching %s' % folder)
    open(os.path.join(state_folder, 'ready'), 'w').close()
    while True:
        try:
            dev.poll()
        except OSError as e:  # a file the driver removed or replaced meanwhile: retried on the next round
            log('retry: %s' % e)
        time.sleep(0.03)


if __name__ == '__main__':
    main()
